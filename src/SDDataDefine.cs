using System;
using System.Runtime.InteropServices;
using System.Drawing.Imaging;
using System.Drawing;
using System.Collections;
using System.Dynamic;
using System.Windows.Forms;

namespace zeus
{
    /// <summary>
    /// The members number 0 to 3 in declaration order. Inserting or reordering them changes the
    /// value of every stored or indexed block.
    /// </summary>
    public enum STATUSBLOCK
    {
        SCANMODE,
        PROGRESS,
        FILENAME,
        FILEFORMAT
    }

    /// <summary>
    /// This is 12 bytes with no padding. The CharSet has no effect because there are no string
    /// fields.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Unicode)]
    public struct SWBIO_BACKUP
    {
        public int CMS;
        public int Gamma;
        public int Quality;
    }

    /// <summary>
    /// thumbnailPath names the folder, and each entry in thumbnails is expected to be a
    /// ThumbnailProperties. Every element has to be serializable for the bucket to serialize.
    /// </summary>
    [System.Serializable()]
    public struct ThumbnailBucket
    {
        public string thumbnailPath;
        public ArrayList thumbnails;
    };

    /// <summary>
    /// The raw_ and ip_ values are text copies of numbers, such as raw_width from
    /// SD_MiiRawImgHeader.dwWidth. Parse them before doing arithmetic.
    /// </summary>
    [System.Serializable()]
    public struct ThumbnailProperties
    {
        public string imageName;
        public string createDate;
        public string fileName;

        /// <summary>
        /// This is the name of the 8-bit copy made from deeper raw data. It stays separate from
        /// fileName.
        /// </summary>
        public String convert_to_8bitsimage_fileName;

        // raw info
        public String raw_depth;
        public String raw_pixeltype;
        public String raw_rowBytes;
        public String raw_width;
        public String raw_height;
        public String raw_xRes;
        public String raw_yRes;

        // image processing information
        public String ip_brightness;
        public String ip_contrast;
        public String ip_smoothing_strength;
        public String ip_smoothing_preserveDetail;
        public String ip_filter;
        public String ip_filter_intensity;
        public String ip_rotation;

        /// <summary>
        /// The image is serialized with the struct, so saved thumbnails carry their pixels.
        /// </summary>
        public System.Drawing.Image image;
    };

    public struct TW_STR32
    {
        public string value;
    }

    public struct TW_INT16
    {
        public Int16 value;
    }

    /// <summary>
    /// Pack = 1 leaves no padding, so the header is 608 bytes: 70 up to the end of szCompany, 26
    /// more through wCheckHeight, then 512 reserved. Every field change shifts the offsets of the
    /// raw data that follows.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct SD_MiiRawImgHeader
    {
        public UInt32 dwHeaderSize;    //tell you header size,  include First 
        public Byte cVerMajor;       //major version   
        public Byte cVerMinor;       //minor version   
        /// <summary>
        /// The array must be exactly 64 bytes long when the struct is marshalled out, or
        /// marshalling throws. Allocate it at full size, not just to the length of the text.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]        //if change array size, must change szCompany need to do.
        public Byte[] szCompany;	//Company name, example: "TORVIZA   "   

        public UInt16	wDepth;	//bit per pixel. example 1 or 8.
        public UInt16	wFormat;	
        /// <summary>
        /// This is the padded row width, which can exceed width times depth / 8. For example, 1001
        /// pixels at 8 bits is 1001 bytes, padded to 1004. Step through the rows by this value.
        /// </summary>
        public UInt32	dwRowBytes;			//total bytes per row.   [this value think Address alignment 4 bytes]
        public UInt32	dwWidth;			// total col.  (WxD)/8   = real size of image data.   example : dwWidth=1024  wDeph=1  Raw data size = 131072
        public UInt32	dwHeight;			

        public UInt32	XResolution;		//real X dpi. example min 75 dpi.
        public UInt32	YResolution;		//real Y dpi.

        public UInt16	wCheckHeight;			//same as before structure is head.
        /// <summary>
        /// This array also has to hold exactly 512 bytes before it is written back.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public Byte[] cReserved;			//initial is null character.   
    };

    /// <summary>
    /// No CharSet is given, so the char arrays marshal as 1-byte ANSI characters. szCompany takes
    /// 64 bytes and szDescription 512, not twice that.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct SD_SettingHeader
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] szCompany;		//Company name, example: "TORVIZA   "   
        public ushort wVersion;			//Registry version, must be v1.0 or newer
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public char[] szDescription;		//initial is null character.
        /// <summary>
        /// Three ushorts fill 6 bytes. Send them as zeros.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public ushort[] wReserved;		//must be zero
    };

    /// <summary>
    /// Each bool marshals as a 4-byte Win32 BOOL, and Pack = 2 lets the int and 4-byte fields sit
    /// on 2-byte boundaries. Field order and types must match the native record byte for byte.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct SD_ScanToSetting
    {
        /// <summary>
        /// The path arrays marshal as ANSI, so non-ANSI characters in a path are lost when the
        /// record is written.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szFilePath;			//User defined scanned files location.

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] szFilePrefix;			//User defined scanned filename prefix.

        //when new file creating and close, It will add 3 digit after file prefix.	ex: FPONLY0001.jpg
        //please make sure the new file name is not exist.
        //auto-created 3 digit number displayed in wzStartNumber. ( 0 ~ 999 )
        //*** after 999, always save there. if you want to change file name then please change "szFilePrefix".
        public bool bAutoFileSuffix;

        /// <summary>
        /// This is read only when bAutoFileSuffix is set.
        /// </summary>
        public int nStartNumber;			//output file start number when [bAutoFileSuffix] = TRUE

        public ushort wFileFormat;			//BMP(0), TIFF(1), for_ocr_jpg(2), PDF(7)              

        /// <summary>
        /// This only takes effect for TIFF or PDF output. Other formats write one file per page.
        /// </summary>
        public bool bSaveasOneFile;		//save as multi-pages. only file format is TIFF or PDF.
        public bool bSendtoApplication;	//invoke callback function when scan to begins.

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szAppFullPath;		//for "Scan to application" add exe file of something like it.

        public bool bCombineImg;			//enable image combining function
        /// <summary>
        /// This is read only when bCombineImg is set.
        /// </summary>
        public ushort wCombineDirection;	//vertical, horizontally

        /// <summary>
        /// The reserved tail keeps the native record size. Give it 26 bytes even when unused.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public byte[] nReserved;
    };

    [StructLayout(LayoutKind.Sequential, Pack = 2, CharSet = CharSet.Unicode)]
    public struct SD_StainProfile
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public byte[] szName;
        public int nValue;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 100)]
        public uint[] dwReserved;
    };

    /// <summary>
    /// The bools marshal as 4 bytes each and the char arrays as ANSI. Adding a field needs a
    /// matching cut in wReserved to keep the size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct SD_OCRSetting
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szFilePath;			// User defined scanned files location.

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] szFilePrefix;			// User defined scanned filename prefix.

        //when new file creating and close, It will add 3 digit after file prefix.	ex: FPONLY0001.jpg
        //please make sure the new file name is not exist.
        //auto-created 3 digit number displayed in wzStartNumber. ( 0 ~ 999 )
        //*** after 999, always save there. if you want to change file name then please change "szFilePrefix".
        public bool bAutoFileSuffix;

        public int nStartNumber;			// output file start number when [bAutoFileSuffix] = TRUE

        public ushort wFileFormat;			// BMP(0), TIFF(1), for_ocr_jpg(2), PDF(7)              

        /// <summary>
        /// nLanguage sits between wFileFormat and bSaveasOneFile, so this layout differs from
        /// SD_ScanToSetting from here on. Don't reuse one struct for both.
        /// </summary>
        public int nLanguage;				// ScanTo Language mode
        public bool bSaveasOneFile;		// save as multi-pages. only file format is TIFF or PDF.
        public bool bSendtoApplication;	// invoke callback function when scan to begins.

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szAppFullPath;		// for "Scan to application" add exe file of something like it.

        public bool bUnicode;

        // for the option of combine PDF file into one file.
        public bool bPDFSingle;

        public bool bAutoOrientation;		//OCR Auto Rotation

        public bool bSaveOCRImage;
        /// <summary>
        /// This holds 4 ANSI characters, with room for a 3-letter extension plus a terminating
        /// null.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public char[] cOCRImgExt;	// Specify OCR Image Media Type
        public ushort wPDFExportMode;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public ushort[] wReserved; // Reserved
    };

    /// <summary>
    /// This has the same leading fields as SD_ScanToSetting, but the record ends after
    /// szAppFullPath with 32 reserved bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct SD_IDCardIdentifySetting
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szFilePath;			// User defined scanned files location.

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] szFilePrefix;			// User defined scanned filename prefix.

        //when new file creating and close, It will add 3 digit after file prefix.	ex: FPONLY0001.jpg
        //please make sure the new file name is not exist.
        //auto-created 3 digit number displayed in wzStartNumber. ( 0 ~ 999 )
        //*** after 999, always save there. if you want to change file name then please change "szFilePrefix".
        public bool bAutoFileSuffix;

        public int nStartNumber;			// output file start number when [bAutoFileSuffix] = TRUE

        public ushort wFileFormat;			// BMP(0), TIFF(1), for_ocr_jpg(2), PDF(7)              

        public bool bSaveasOneFile;		// save as multi-pages. only file format is TIFF or PDF.
        public bool bSendtoApplication;	// invoke callback function when scan to begins.

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szAppFullPath;		// for "Scan to application" add exe file of something like it.

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public ushort[] wReserved; // Reserved
    };

    // Copy Scan setting info include in registry value under "HKEY_LOCAL_MACHINE\SOFTWARE\MII DS"
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct SD_CopySetting
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szPrinterPortName;	// printer name used for printing out _scanned file.
        /// <summary>
        /// The range is 1 to 99. Zero prints nothing.
        /// </summary>
        public ushort wCopies;				// number of printing out. 1~99
        public ushort wScaling;			// print page setup, print margin: none(normal)~100% expand of page
        /// <summary>
        /// When true, wScaling and the centring flags apply to the fitted image.
        /// </summary>
        public bool bFittoPage;			// print out after resize image size to fit the page size.  FALSE - printing out as image size   TRUE - printing out after fit the page size.
        public bool bCenterH;				//  0 - aligned in left / 1 - aligned in middle [horizontal]
        public bool bCenterV;				//  0 - aligned in upper / 1 - aligned in middle [vertical]
        public bool bShowPrinterDlg;		//  TRUE - show printer setting dlg, FALSE - don't display above dlg.
        public bool bCombineImg;			// enable image combining function
        public ushort wCombineDirection;	// combining direction

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public byte[] cReserved;
    };

    // Email Scan setting info include in registry value under "HKEY_LOCAL_MACHINE\SOFTWARE\MII DS"
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct SD_EmailSetting
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szFilePath;			// User defined scanned files location.

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] szFilePrefix;			// User defined scanned filename prefix.

        //when new file creating and close, It will add 3 digit after file prefix.	ex: FPONLY0001.jpg
        //please make sure the new file name is not exist.
        //auto-created 3 digit number displayed in wzStartNumber. ( 0 ~ 999 )
        //*** after 999, always save there. if you want to change file name then please change "szFilePrefix".
        public bool bAutoFileSuffix;

        public int nStartNumber;			// output file start number when [bAutoFileSuffix] = TRUE

        /// <summary>
        /// These format codes differ from the ones in the other settings records. A value copied
        /// across records selects another format.
        /// </summary>
        public ushort wFileFormat;			// PNG(0), JPEG(1), PDF(2), TIF(3, 4, 5, 6), XML_TIF(7), XML_PDF(8)

        public bool bSaveasOneFile;		// save as multi-pages. only file format is TIFF or PDF.
        public bool bSendtoApplication;	// invoke callback function when scan to begins.

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szAppFullPath;		// for "Scan to application" add exe file of something like it.

        public bool bCombineImg;			// enable image combining function
        public ushort wCombineDirection;	// combining direction

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public byte[] cReserved;
    };
}
