using System;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace zeus
{
    #region *API structure*

    /// <summary>
    /// Native code calls this with the cdecl convention. Any delegate instance handed to native
    /// code must stay referenced for as long as the native side can call it, or it may be
    /// collected.
    /// </summary>
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate int MiidtgapiImageXferCallback(ref ACQ_IMAGEMEMXFER stXfer);

    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    public unsafe delegate void ProgressCallback(int value);

    /// <summary>
    /// One-byte packing leaves no padding: 4*4 + 2 + 8*2 + 2*3 + 4 = 44 bytes. The field order and
    /// types must match the native layout exactly.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ACQ_IMAGEINFO
    {
        public UInt32 XResolution;
        public UInt32 YResolution;
        public Int32 ImageWidth;
        public Int32 ImageLength;
        public Int16 SamplesPerPixel;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)] 
        public Int16[] BitsPerSample;
        public UInt16 BitsPerPixel;
        public UInt16 PixelType;
        public UInt16 Compression;
        public UInt32 BytesPerRow;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ACQ_MEMORY
    {
        public UInt32 Length;
        /// <summary>
        /// This is pointer-sized, so the struct is 8 bytes in a 32-bit process and 12 bytes in a
        /// 64-bit one. The native library must match the process bitness.
        /// </summary>
        public IntPtr TheMem;
    }
    /// <summary>
    /// Compression is only 2 bytes, and one-byte packing keeps BytesPerRow at offset 2 rather than
    /// 4.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ACQ_IMAGEMEMXFER
    {
        public UInt16 Compression;
        public UInt32 BytesPerRow;
        public UInt32 Columns;
        public UInt32 Rows;
        public UInt32 XOffset;
        public UInt32 YOffset;
        public UInt32 BytesWritten;
        public ACQ_MEMORY Memory;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct ACQ_SETUPMEMXFER
    {
        public uint MinBufSize;
        public uint MaxBufSize;
        public uint Preferred;
    }

    /// <summary>
    /// 4 + 4 + 4 + 4 + 2 = 18 bytes, with the nested structs packed at one-byte alignment as well.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct IPSettings
    {
	    public int nBrightness;
	    public int nContrast;
	    public IPSettings_TextureSmoothing stTextureSmoothing;
	    public IPSettings_Filter stFilter;
	    public UInt16 nRotation;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct IPSettings_TextureSmoothing
    {
	    /// <summary>
	    /// Byte flags are used in place of bool, because bool would marshal as 4 bytes and break
	    /// the 4-byte layout of this struct.
	    /// </summary>
	    public Byte cEnable;
	    public UInt16 nStrength;
	    public Byte cPreserveDetail;
    }
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct IPSettings_Filter
    {
	    public UInt16 nFilterID;
	    public UInt16 nIntensity;
    }
    #endregion
}

#region *enum*
/// <summary>
/// Only FAILURE and SUCCESS are currently returned. SCANMGRUSING sits at 0xFFFF, away from the
/// small values.
/// </summary>
enum MIIDTGAPI_RC
{
    UILRC_FAILURE = 0,	    //!< Functions with UILRC_FAILURE, means function failed.
    UILRC_SUCCESS = 1,	    //!< Functions with UILRC_SUCCESS, means function successful.
    UILRC_NOTSUPPORT = 2,    //!< Reserved value.
    UILRC_CANCEL = 3,	    //!< Reserved value.
    UILRC_INVALIDVALUE = 4,	    //!< Reserved value.
    UILRC_BLANKPAGE = 5,	    //!< Reserved value.
    UILRC_ODDPAGE = 6,	    //!< Reserved value.
    UILRC_SCANMGRUSING = 0xFFFF   //!< Reserved value.
}
enum APPIP_RC
{
    /// <summary>
    /// ABORT uses 0xFFFF, so callers must not treat every nonzero result as success.
    /// </summary>
    APPIP_RC_ABORT = 0xFFFF,
    APPIP_RC_FAIL = 0,
    APPIP_RC_SUCCESS = 1,
    APPIP_RC_MEMORY_NOT_ENOUGH = 2,
}
enum APPIPRESIZEMETHOD
{
    APPIPRESIZE_SPEED = 0,
    APPIPRESIZE_BILINEAR = 1,
    APPIPRESIZE_BICUBIC = 2,
}

namespace zeus
{
    /// <summary>
    /// The values are the native format codes, not a sequence. TIFF is 0, so a zeroed setting means
    /// TIFF.
    /// </summary>
    enum FIO_FMT
    {
        FIO_FMT_BMP = 0x02,           ///< BMP format.
        FIO_FMT_TIF = 0x00,           ///< TIFF format.
        FIO_FMT_JPG = 0x04,           ///< JPEG format.
        FIO_FMT_PDF = 0x75,          ///< PDF format.
        FIO_FMT_IPP_JPG = 0x08,       ///< JPEG format.
        FIO_FMT_IPP_JPEG2000 = 0x10,  ///< JPEG2000 format.
        FIO_FMT_IPP_PNG = 0x20,        ///< PNG format.
    }
    enum FIO_ATTR
    {
        FIO_ATTR_FILE_FMT = 0,    ///< Changes file format, given by \c #FIO_FMT.<BR>
                                    /// Default is \c #FIO_FMT_TIF
        FIO_ATTR_JPEG_COMPRESS_QUANT,   ///< Modifies JPEG compression quant.<BR>
                                        /// Default is \c 9.
        FIO_ATTR_TIFF_COMPRESS_FMT,     ///< Modifies TIFF compression format, given
                                        /// by \c #FIO_COMPRESSION_NONE,
                                        /// \c #FIO_COMPRESSION_LZW,
                                        /// \c #FIO_COMPRESSION_JPEG, or
                                        /// \c #FIO_COMPRESSION_GROUP4.<BR>
                                        /// Default is \c #FIO_COMPRESSION_NONE.
        FIO_ATTR_TIFF_FRAMESCOUNT,
        FIO_ATTR_JPEG_MODE,             ///< IJG mode or IPP mode
        FIO_ATTR_JPEG2K_COMPRESS_MODE,  ///< Lossless or Lossy
        FIO_ATTR_JPEG2K_COMPRESS_QUANT  ///< JPEG2000 compression quant.<BR>
                                        /// Default is \c 9.
    }

    /// \enum FIO_COMPRESSION
    /// \brief   Stores all the compression selections.
    ///
    /// Supported only under TIFF.
    enum FIO_COMPRESSION
    {
        FIO_COMPRESSION_NONE,           ///< No compression.
        FIO_COMPRESSION_PACKBITS,       ///< Packbits compression.
        FIO_COMPRESSION_GROUP31D,       ///< T.4 compression without EOL.
        FIO_COMPRESSION_GROUP31DEOL,    ///< T.4 compression with EOL.
        FIO_COMPRESSION_GROUP32D,       ///< T.4 2D compression.
        FIO_COMPRESSION_GROUP4,         ///< T.6 compression.
        FIO_COMPRESSION_JPEG,           ///< JPEG compression.
        FIO_COMPRESSION_LZW,            ///< LZW compression.
        FIO_COMPRESSION_JBIG,           ///< JBIG compression.
        FIO_COMPRESSION_PNG,            ///< PNG compression.
        FIO_COMPRESSION_RLE4,           ///< RLE4 compression.
        FIO_COMPRESSION_RLE8,           ///< RLE8 compression.
        FIO_COMPRESSION_BITFIELDS       ///< BITFIELDS compression
    }
    #endregion 
}
