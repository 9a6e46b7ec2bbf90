/*
 * Tests how GetButtonScanFunctionStrcut reads one settings block of a given size from a
 * BinaryReader and turns it into the struct for its function type. Blocks pairs each function with
 * its size constant and its struct type. ToBytes marshals a struct back to bytes, so records can
 * be compared byte for byte. The tests check the sizes, a round trip through two blocks placed
 * back to back, a short block, and a function type the method does not know.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Xunit;

namespace zeus.Tests
{
    /// <summary>
    /// The button-function settings blocks that GetButtonScanFunctionStrcut reads from a stream.
    /// </summary>
    [Collection("Installed")]
    public class SettingsTests
    {
        /// <summary>
        /// Lists each function type with its block size and the struct type it reads into.
        /// </summary>
        private static Tuple<FunctionTypes, int, Type>[] Blocks()
        {
            return new Tuple<FunctionTypes, int, Type>[]
            {
                Tuple.Create(FunctionTypes.ScanTo, MDUtilities.ScanToSettingSize, typeof(SD_ScanToSetting)),
                Tuple.Create(FunctionTypes.Copy, MDUtilities.CopySettingSize, typeof(SD_CopySetting)),
                Tuple.Create(FunctionTypes.Email, MDUtilities.EmailSettingSize, typeof(SD_EmailSetting)),
                Tuple.Create(FunctionTypes.OCR, MDUtilities.OCRSettingSize, typeof(SD_OCRSetting)),
                Tuple.Create(FunctionTypes.IDCardIdentify, MDUtilities.IDCardIdentifySettingSize, typeof(SD_IDCardIdentifySetting)),
                Tuple.Create(FunctionTypes.CardScan, MDUtilities.CardScanSettingSize, typeof(SD_CardScanSetting)),
            };
        }

        /// <summary>
        /// Copies the struct through an unmanaged buffer to get the bytes of its marshalled layout.
        /// </summary>
        private static byte[] ToBytes(object record)
        {
            byte[] bytes = new byte[Marshal.SizeOf(record)];
            IntPtr ptr = Marshal.AllocHGlobal(bytes.Length);
            Marshal.StructureToPtr(record, ptr, false);
            Marshal.Copy(ptr, bytes, 0, bytes.Length);
            Marshal.FreeHGlobal(ptr);
            return bytes;
        }

        [Fact]
        public void EachSettingSizeIsItsRecordSize()
        {
            // The size constants have to match the marshalled struct sizes, or reads would fall
            // out of step with the stream.
            Assert.Equal(Marshal.SizeOf(typeof(SD_SettingHeader)), MDUtilities.SettingHeaderSize);
            Assert.Equal(660, Marshal.SizeOf(typeof(SD_StainProfile)));
            foreach (Tuple<FunctionTypes, int, Type> block in Blocks())
            {
                Assert.Equal(Marshal.SizeOf(block.Item3), block.Item2);
            }
        }

        [Fact]
        public void RecordsWrittenAsBytesReadBack()
        {
            foreach (Tuple<FunctionTypes, int, Type> block in Blocks())
            {
                // Two blocks one after the other, of printable bytes so that the ANSI text fields
                // keep them; each is written back once so that its bools hold what a record writes.
                byte[][] written = new byte[2][];
                for (int n = 0; n < 2; n++)
                {
                    // The bytes range from 0x21 to 0x7A, and the two blocks differ by shifting n;
                    // for n = 0, the bytes start 0x21, 0x28, 0x2F.
                    byte[] pattern = Enumerable.Range(0, block.Item2).Select(i => (byte)(0x21 + (i * 7 + n) % 90)).ToArray();
                    object record = MDUtilities.GetButtonScanFunctionStrcut(new BinaryReader(new MemoryStream(pattern)), block.Item2, block.Item1);
                    Assert.IsType(block.Item3, record);
                    written[n] = ToBytes(record);
                }

                // The two written blocks are joined into one stream.
                BinaryReader reader = new BinaryReader(new MemoryStream(written[0].Concat(written[1]).ToArray()));
                // Each read has to take exactly one block, so that the second read starts at the
                // second block.
                Assert.Equal(written[0], ToBytes(MDUtilities.GetButtonScanFunctionStrcut(reader, block.Item2, block.Item1)));
                Assert.Equal(written[1], ToBytes(MDUtilities.GetButtonScanFunctionStrcut(reader, block.Item2, block.Item1)));
            }
        }

        [Fact]
        public void BlockCutShortReadsItsMissingTailAsZero()
        {
            // The native heap last held a block of 0xFF of the same size, which a read past the
            // bytes that the stream gave would pick up.
            byte[] full = Enumerable.Repeat((byte)0xFF, MDUtilities.ScanToSettingSize).ToArray();
            // Repeated, since the heap does not always hand back the same freed memory.
            for (int n = 0; n < 10; n++)
            {
                IntPtr used = Marshal.AllocHGlobal(full.Length);
                Marshal.Copy(full, 0, used, full.Length);
                Marshal.FreeHGlobal(used);
                // The stream holds two bytes less than the block size says.
                BinaryReader reader = new BinaryReader(new MemoryStream(new byte[full.Length - 2]));
                SD_ScanToSetting record = (SD_ScanToSetting)MDUtilities.GetButtonScanFunctionStrcut(reader, full.Length, FunctionTypes.ScanTo);
                // The 26 reserved bytes at the end must read as zero rather than 0xFF.
                Assert.Equal(new byte[26], record.nReserved);
            }
        }

        [Fact]
        public void UnknownFunctionSkipsItsBlock()
        {
            // One byte more than a block, so the test can see that only the block is skipped.
            MemoryStream stream = new MemoryStream(new byte[MDUtilities.ScanToSettingSize + 1]);
            // Function type 99 matches no struct type, so the result is null.
            Assert.Null(MDUtilities.GetButtonScanFunctionStrcut(new BinaryReader(stream), MDUtilities.ScanToSettingSize, (FunctionTypes)99));
            // The block was consumed anyway, so the reader stays aligned for the block after it.
            Assert.Equal(MDUtilities.ScanToSettingSize, stream.Position);
        }
    }
}
