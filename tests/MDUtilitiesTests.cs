/*
 * Tests the MDUtilities checks and helpers that return, calling them inside the test process
 * itself. That process has the install key recorded by the Installed fixture before MDUtilities is
 * first touched. Several tests create folders, files, registry keys and processes of their own.
 * The static fileSizeToCheck is shared, so the test that sets it puts it back to 0 in a finally
 * block.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using Microsoft.Win32;
using Xunit;

namespace zeus.Tests
{
    /// <summary>
    /// The checks and helpers of MDUtilities that return to their caller, and the rules they rest
    /// on.
    /// </summary>
    [Collection("Installed")]
    public class MDUtilitiesTests
    {
        [Fact]
        public void InstallCheckSetsSaveDirectory()
        {
            // The static constructor builds the save folder from the recorded InstallPath.
            Assert.Equal(Path.Combine(Installed.InstallPath, "My Images"), MDUtilities.DefaultSaveDirectory);
        }

        [Fact]
        public void CheckAndCreateDirectoryMakesMissingFolder()
        {
            // Two levels are missing here, and the parent folders have to be created as well.
            string folder = Path.Combine(Installed.NewFolder(), "a", "b");
            Assert.True(MDUtilities.CheckAndCreateDirectory(folder));
            Assert.True(Directory.Exists(folder));
            // A folder that already exists still gives true.
            Assert.True(MDUtilities.CheckAndCreateDirectory(folder));

            string file = Path.Combine(folder, "file");
            File.WriteAllText(file, String.Empty);
            // A path that goes through a file cannot be created, and the call gives false instead
            // of throwing.
            Assert.False(MDUtilities.CheckAndCreateDirectory(Path.Combine(file, "c")));
        }

        /// <summary>
        /// In these cases a 2:1 image becomes 190x95 as a thumbnail, a square becomes 120x120, and
        /// the non-thumbnail size of 3000x1500 becomes 1000x500.
        /// </summary>
        [Theory]
        [InlineData(400, 200, true, 190, 95)]
        [InlineData(200, 400, true, 95, 190)]
        [InlineData(300, 300, true, 120, 120)]
        [InlineData(3000, 1500, false, 1000, 500)]
        public void ThumbNailSizeKeepsAspectAndMinimum(int imgWidth, int imgHeight, bool isThumbnail, int width, int height)
        {
            Assert.Equal(new Point(width, height), MDUtilities.CalculateThumbNailWidthHeight(imgWidth, imgHeight, isThumbnail));
        }

        [Fact]
        public void ThumbNailIsCentredAndNeverEnlarged()
        {
            // A solid red 300x100 source is fitted into a 120x120 box.
            Bitmap source = new Bitmap(300, 100);
            using (Graphics g = Graphics.FromImage(source))
            {
                g.Clear(Color.Red);
            }
            Bitmap thumbNail = (Bitmap)MDUtilities.GetThumbNail(source, 120, 120);
            // The result is 120x100: red in the middle, with transparent rows above and below it.
            Assert.Equal(new Size(120, 100), thumbNail.Size);
            Assert.Equal(Color.Red.ToArgb(), thumbNail.GetPixel(60, 50).ToArgb());
            Assert.Equal(0, thumbNail.GetPixel(60, 10).A);
            Assert.Equal(0, thumbNail.GetPixel(60, 89).A);

            // A 50x20 image is smaller than the box, and it keeps its own size.
            Assert.Equal(new Size(50, 20), MDUtilities.GetThumbNail(new Bitmap(50, 20), 120, 120).Size);
        }

        [Fact]
        public void AnotherInstanceIsSeenByProcessName()
        {
            string current = Process.GetCurrentProcess().ProcessName;
            Assert.True(MDUtilities.IsProcessOpen(current));
            Assert.False(MDUtilities.IsProcessOpen(Path.GetRandomFileName()));
            // The test process alone does not count, so the check needs a second process with the
            // same name.
            Assert.False(MDUtilities.CheckAppRunningStatus());

            List<Process> started = new List<Process>();
            try
            {
                // A process named twainAPName does not make the check true.
                started.Add(StartNamed(MDUtilities.twainAPName));
                Assert.False(MDUtilities.CheckAppRunningStatus());
                // A second process under the test's own process name does make it true.
                started.Add(StartNamed(current));
                Assert.True(MDUtilities.CheckAppRunningStatus());
            }
            finally
            {
                // The sleep copies are killed even if an assertion fails, so none of them outlive
                // the test.
                started.ForEach(p => p.Kill());
            }
        }

        /// <summary>
        /// Starts a native process that the system names after its file: a copy of sleep.
        /// </summary>
        private static Process StartNamed(string name)
        {
            // A native process takes its name from its file, so /bin/sleep is copied under the
            // chosen name into a new folder.
            string path = Path.Combine(Installed.NewFolder(), name);
            File.Copy("/bin/sleep", path);
            return Process.Start(path, "60");
        }

        [Fact]
        public void FreeFileNameGetsNextIndex()
        {
            string folder = Installed.NewFolder();
            string file = Path.Combine(folder, "a.tif");
            // A name that is free comes back unchanged.
            Assert.Equal(file, MDUtilities.AutoAddIndexToFileName(file));

            File.WriteAllText(file, String.Empty);
            // When a.tif exists, the name gets (1) before the extension, joined to the folder with
            // a backslash.
            Assert.Equal(folder + @"\a(1).tif", MDUtilities.AutoAddIndexToFileName(file));
            File.WriteAllText(Path.Combine(folder, "a(1).tif"), String.Empty);
            // When a(1).tif is taken too, the next index, (2), is used.
            Assert.Equal(folder + @"\a(2).tif", MDUtilities.AutoAddIndexToFileName(file));
        }

        [Fact]
        public void WritableFolderIsTold()
        {
            string folder = Installed.NewFolder();
            // The check leaves no files behind in the folder it tests.
            Assert.True(MDUtilities.IsDirectoryWritable(folder));
            Assert.Empty(Directory.GetFiles(folder));

            string missing = Path.Combine(folder, "missing");
            Assert.False(MDUtilities.IsDirectoryWritable(missing));
            // When the second argument is true, a missing folder throws an IOException instead of
            // giving false.
            Assert.ThrowsAny<IOException>(() => MDUtilities.IsDirectoryWritable(missing, true));
        }

        [Fact]
        public void PdfReaderIsSeenWhenRegistered()
        {
            Assert.False(MDUtilities.CheckPdfReaderAvailable());
            // A key named defaultPDFReader under ClassesRoot is all the check looks for.
            Registry.ClassesRoot.CreateSubKey(MDUtilities.defaultPDFReader).Close();
            Assert.True(MDUtilities.CheckPdfReaderAvailable());
        }

        [Fact]
        public void CloudClientsAreSeenByTheirFiles()
        {
            foreach (CLOUD_TYPE type in Enum.GetValues(typeof(CLOUD_TYPE)))
            {
                // Before any of the client files exist, no cloud type is reported.
                Assert.False(MDUtilities.CheckCloudInstalledStatus(type));
            }

            // Dropbox is detected through host.db in the roaming application data folder.
            string dropbox = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dropbox");
            Directory.CreateDirectory(dropbox);
            File.WriteAllText(Path.Combine(dropbox, "host.db"), String.Empty);
            // Google Drive is detected through sync_config.db in the local application data
            // folder.
            string googleDrive = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Google", "Drive");
            Directory.CreateDirectory(googleDrive);
            File.WriteAllText(Path.Combine(googleDrive, "sync_config.db"), String.Empty);
            // The older SkyDrive key without a UserFolder sends the check on to the Windows 8.1 key.
            Registry.CurrentUser.CreateSubKey(MDUtilities.oneDriveOtherOSRegistryKey).Close();
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(MDUtilities.oneDriveWin81RegistryKey))
            {
                // UserFolder has to name an existing folder, and the Google Drive folder is reused
                // for that.
                key.SetValue("UserFolder", googleDrive);
            }

            foreach (CLOUD_TYPE type in Enum.GetValues(typeof(CLOUD_TYPE)))
            {
                Assert.True(MDUtilities.CheckCloudInstalledStatus(type), type.ToString());
            }
        }

        [Fact]
        public void LogEntryIsWrittenAndPrinted()
        {
            StringWriter log = new StringWriter();
            MDUtilities.Log("saved a.tif", log);
            string[] lines = log.ToString().Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None);
            Assert.StartsWith("Log Entry : ", lines[1]);
            Assert.Equal("  :saved a.tif", lines[2]);
            Assert.Equal("-------------------------------", lines[3]);

            TextWriter console = Console.Out;
            StringWriter printed = new StringWriter();
            // The console is redirected to capture what DumpLog writes, and it is restored in a
            // finally block so later output is not lost.
            Console.SetOut(printed);
            try
            {
                MDUtilities.DumpLog(new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(log.ToString()))));
            }
            finally
            {
                Console.SetOut(console);
            }
            // DumpLog prints the lines it reads, each ended with the platform's newline.
            Assert.Equal(log.ToString().Replace("\r\n", Environment.NewLine), printed.ToString());
        }

        [Fact]
        public void FreeSpaceKeepsRoomForTheFile()
        {
            string file = Path.Combine(Installed.InstallPath, "a.tif");
            try
            {
                // With a size of 0, any free space is enough.
                MDUtilities.fileSizeToCheck = 0;
                Assert.True(MDUtilities.CheckHDDAvailableFreeSpace(file));
                // A file as large as all of the drive's free space fails the check.
                MDUtilities.fileSizeToCheck = new DriveInfo(Path.GetPathRoot(file)).AvailableFreeSpace;
                Assert.False(MDUtilities.CheckHDDAvailableFreeSpace(file));
            }
            finally
            {
                MDUtilities.fileSizeToCheck = 0;
            }
            // A relative name with no root gives false.
            Assert.False(MDUtilities.CheckHDDAvailableFreeSpace("a.tif"));
        }
    }
}
