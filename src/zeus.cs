/*
 * Shared static helpers and definitions for a scanning application: the static constructor reads
 * the install path from the local-machine registry and ends the process if it is missing, then
 * derives the default save folder from it. The prerequisite checks (OCR engine, .NET 4, the native
 * DLL, the scanner driver key) each show a localized message captioned with twainAPName and exit
 * on failure. CalculateThumbNailWidthHeight and GetThumbNail size and draw scaled images while
 * keeping the aspect ratio. GetButtonScanFunctionStrcut turns fixed-size binary records into the
 * marshalled settings structs selected by FunctionTypes. The remaining enums, structs and
 * constants describe scan options, file formats and native memory layouts.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using System.IO;
using System.Security.Permissions;
using Microsoft.Win32;

namespace zeus
{
    public static class MDUtilities
    {
        /// <summary>
        /// Empty until the static constructor sets it to the "My Images" folder under
        /// ZeusInstallPath.
        /// </summary>
        public static string DefaultSaveDirectory = String.Empty;
        /// <summary>
        /// Computed at type initialization from the per-user local application data folder; nothing
        /// here creates it, though CheckAndCreateDirectory can.
        /// </summary>
        public static string DefaultBackupDirectory = System.Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\Torviza MiBio Fluo";
        /// <summary>
        /// Upper bound in pixels per side when CalculateThumbNailWidthHeight is called with
        /// isThumbnail true; previewSize is the bound otherwise.
        /// </summary>
        public static int thumbNailSize = 120;
        public static int previewSize = 1000;
        
        public static string ocrDocumentProfileName = "DocumentConversion_Accuracy";
        public static string ocrBarcodeProfileName = "BarcodeRecognition";
        public static string barcodeFileName = "[BARCODE]";
        public static string barcodeErrorFolderName = "[BARCODEERROR]";
        public static string colorTypePattern = "[COLORTYPE]";
        /// <summary>
        /// Used as the caption of every message box and dialog here, and as the process-name
        /// substring searched by CheckAppRunningStatus.
        /// </summary>
        public static string twainAPName = "Torviza MiBio Fluo";
        public static string twainDSName = "Torviza ScanWizard Bio";

        #region ZEUS registry CONST VARIABLE
        /// <summary>
        /// Filled from the "InstallPath" value by the static constructor; because the process exits
        /// otherwise, it names an existing directory once the type is initialized.
        /// </summary>
        public static string ZeusInstallPath = String.Empty;
        public static string ZeusButtonScanFolder = String.Empty;
        public static string ZeusKey = "Software\\Torviza\\MiBio Fluo"; 
        #endregion
        #region DI-OCR registry CONST VARIABLE
        public static string OCREngineDeveloperSN = "<OCR_ENGINE_DEVELOPER_SN>";
        public static string OCREnginePath = String.Empty;
        /// <summary>
        /// Becomes true only on the success path of CheckABBYYFineReaderEngine and is never reset
        /// in this class.
        /// </summary>
        public static bool bDIOCRInstalled = false;
        public static string OCREngineKey = "Software\\Torviza\\ABBYY FineReader Engine V11 for Torviza";
        /// <summary>
        /// Compared with the registry "Version" value for an exact string match, not as a numeric
        /// version, so a value such as "11.10.01" counts as a mismatch and ends the process.
        /// </summary>
        public static string OCREngineVersion = "11.10.00";
        #endregion

        /// <summary>
        /// The framework counts as present if either this key or the Full key exists.
        /// </summary>
        public static string dotNetFramework4Client = "Software\\Microsoft\\Net Framework Setup\\NDP\\v4\\Client";
        public static string dotNetFramework4Full = "Software\\Microsoft\\Net Framework Setup\\NDP\\v4\\Full";
        public static string dotNetFrameworkDownloadWebsite = "http://go.microsoft.com/fwlink/?LinkId=131000";

        public static string defaultPDFReader = @"MIME\Database\Content Type\application/pdf";
        /// <summary>
        /// Shared state overwritten by every ONEDRIVE check in CheckCloudInstalledStatus with the
        /// last key it opened, which may be null.
        /// </summary>
        public static RegistryKey oneDriveRegistryKey = null;
        public static string oneDriveOtherOSRegistryKey = @"Software\Microsoft\SkyDrive";
        public static string oneDriveWin81RegistryKey = @"Software\Microsoft\Windows\CurrentVersion\SkyDrive";

        public static string APLogFilename = "AP_log.txt";
        public static string SWBioKey = @"Software\Torviza\ScanWizard Bio";
        #region DS_SETTINGS SIZE
        /// <summary>
        /// Byte sizes of the settings blocks; the reader pads or truncates to whatever count it is
        /// given, so each must match the record layout being read (the card scan struct below
        /// marshals to 626 bytes).
        /// </summary>
        public static int SettingHeaderSize = 584;
        public static int ScanToSettingSize = 626;
        public static int CopySettingSize = 308;
        public static int EmailSettingSize = 626;
        public static int OCRSettingSize = 630;
        public static int IDCardIdentifySettingSize = 626;
        public static int CardScanSettingSize = 626;
        #endregion
        public static BARCODE_FUNCTION_TYPE barcodeFuncType = BARCODE_FUNCTION_TYPE.None;
        public static string barcodeString = String.Empty;
        public static BOOK_SCAN_SIDE bookScanSide = BOOK_SCAN_SIDE.LEFT;
        /// <summary>
        /// Added to a 100 MB margin in CheckHDDAvailableFreeSpace; at its default of zero only the
        /// margin is required.
        /// </summary>
        public static long fileSizeToCheck = 0;

        /// <summary>
        /// Runs on the first access to any member of MDUtilities, so that first use can end the
        /// process. A missing key exits, and a missing or null "InstallPath" value also exits
        /// because Directory.Exists returns false for null.
        /// </summary>
        static MDUtilities()
        {
            #region Check Torviza MiBio Fluo Software installed Status
            RegistryKey zeusKey = Registry.LocalMachine.OpenSubKey(ZeusKey);
            if (zeusKey != null)
            {
                ZeusInstallPath = (string)zeusKey.GetValue("InstallPath");
                if(!Directory.Exists(ZeusInstallPath))
                {
                    MessageBox.Show(String.Format(MDLocalize.GetString("Msg_DIInstalled"), twainAPName), twainAPName);
                    System.Environment.Exit(0);
                }
            }
            else
            {
                MessageBox.Show(String.Format(MDLocalize.GetString("Msg_DIInstalled"), twainAPName), twainAPName);
                System.Environment.Exit(0);
            }
            #endregion
            // Only reached once ZeusInstallPath is known to exist.
            DefaultSaveDirectory = Path.Combine(ZeusInstallPath, "My Images");
        }

        /// <summary>
        /// Returns true when the directory already exists or was created (CreateDirectory also
        /// creates missing parents); any exception, such as an invalid path or denied access, is
        /// reported on the console and gives false.
        /// </summary>
        public static bool CheckAndCreateDirectory(string dirPath)
        {
            try
            {
                if (!Directory.Exists(dirPath))
                {
                    Directory.CreateDirectory(dirPath);
                    return true;
                }
                else
                {
                    return true;
                }
            }
            catch
            {
                Console.WriteLine("Failed to create " + dirPath + " directory...");
                return false;
            }
        }

        /// <summary>
        /// Clamps each side to the chosen bound, then recomputes the shorter side from the aspect
        /// ratio; thumbnails also get a 95-pixel minimum per side. Example with 4000x3000 as a
        /// thumbnail: both sides clamp to 120, height becomes 3000/4000*120 = 90, which is under
        /// 95, so height is set to 95 and width to 4000*95/3000 = 126. The result (126,95) can
        /// therefore exceed thumbNailSize. Both input dimensions must be positive, because the
        /// integer divisions at the minimum step divide by them.
        /// </summary>
        public static Point CalculateThumbNailWidthHeight(int imgWidth, int imgHeight, bool isThumbnail)
        {
            int width = 0;
            int height = 0;
            if(isThumbnail)
            {
                width = imgWidth > thumbNailSize ? thumbNailSize : imgWidth;
                height = imgHeight > thumbNailSize ? thumbNailSize : imgHeight;
            }
            else
            {
                width = imgWidth > previewSize ? previewSize : imgWidth;
                height = imgHeight > previewSize ? previewSize : imgHeight;
            }

            // Square images skip both branches and keep the clamped sides. Example, 2000x1000 as a
            // preview: both sides clamp to 1000, then height = 1000/2000*1000 = 500.
            if (imgWidth > imgHeight)
            {
                height = (int)((float)imgHeight / imgWidth * width);
            }
            else if (imgWidth < imgHeight)
            {
                width = (int)((float)imgWidth / imgHeight * height);
            }
            if (isThumbnail)
            {
                if (height < 95)
                {
                    height = 95;
                    // Integer arithmetic multiplies before dividing, so truncation happens only
                    // once at the end.
                    width = imgWidth * 95 / imgHeight;
                }
                // Runs after the height adjustment, so an image that needed a larger height can
                // have its width raised here and its height recomputed again.
                if (width < 95)
                {
                    width = 95;
                    height = imgHeight * 95 / imgWidth;
                }
            }

            return new Point(width, height);
        }

        /// <summary>
        /// Returns a new 32bpp premultiplied ARGB bitmap no larger than the requested box, with the
        /// source scaled to fit, aspect ratio kept and centered; uncovered margins keep the new
        /// bitmap's initial pixels. The source bitmap is always disposed, including one passed in
        /// by the caller, so callers must not use it afterward.
        /// </summary>
        public static System.Drawing.Image GetThumbNail(Bitmap bmp, int imgWidth, int imgHeight)
        {
            try
            {
                // A null source is replaced by a blank bitmap of the requested size; a failure
                // there is only written to the console.
                if (bmp == null)
                {
                    bmp = new Bitmap(imgWidth, imgHeight);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            // Shrinks the box to the source size, so small images are never enlarged. Example: an
            // 80x60 source in a 120x120 box gives an 80x60 box, drawn at 0,0 with no scaling.
            imgWidth = (bmp.Width > imgWidth) ? imgWidth : bmp.Width;
            imgHeight = (bmp.Height > imgHeight) ? imgHeight : bmp.Height;
                
            Bitmap thumbNail = new Bitmap(imgWidth, imgHeight, PixelFormat.Format32bppPArgb);
            try
            {
                Graphics g = Graphics.FromImage(thumbNail);

                int width = imgWidth;
                int height = imgHeight;

                if (bmp.Width > bmp.Height)
                {
                    height = (int)((float)bmp.Height / bmp.Width * width);
                }
                else if (bmp.Width < bmp.Height)
                {
                    width = (int)((float)bmp.Width / bmp.Height * height);
                }

                // Centers the drawn image in the box. Example: 4000x3000 into 120x120 gives width
                // 120, height 90, x 0 and y 15.
                int x = imgWidth / 2 - width / 2;
                int y = imgHeight / 2 - height / 2;

                g.PixelOffsetMode = PixelOffsetMode.None;
                g.InterpolationMode = InterpolationMode.Bilinear;
                g.DrawImage(bmp, x, y, width, height);
                g.Dispose();
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            finally
            {
                bmp.Dispose();
            }
            // Forces a full collection and waits for pending finalizers after each thumbnail
            // before the result is returned.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            return thumbNail;
        }

        /// <summary>
        /// Case-sensitive substring match on every running process's name, returning at the first
        /// hit, so "Foo" also matches "FooHelper".
        /// </summary>
        public static bool IsProcessOpen(string appName)
        {
            foreach (Process clsProcess in Process.GetProcesses())
            {
                if (clsProcess.ProcessName.Contains(appName))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True only when some process name contains twainAPName and more than one process has
        /// exactly the current executable's name; the two tests are independent of each other.
        /// </summary>
        public static bool CheckAppRunningStatus()
        {
            if (IsProcessOpen(twainAPName))
            {
                if(Process.GetProcessesByName(Process.GetCurrentProcess().ProcessName).Length > 1)
                    return true;
                else
                    return false;
            }
            else
                return false;
        }

        /// <summary>
        /// Returns the path unchanged if no such file exists; otherwise tries name(1), name(2) and
        /// so on until one is free. Each candidate is built from the original name, so "scan.jpg"
        /// with "scan(1).jpg" already present yields "scan(2).jpg", never "scan(1)(1).jpg".
        /// </summary>
        public static string AutoAddIndexToFileName(string exportFilePath)
        {
            string tmpExportFilePath = exportFilePath;
            int i = 1;
            while(File.Exists(tmpExportFilePath))
            {
                tmpExportFilePath = Path.GetDirectoryName(exportFilePath) + @"\" +
                        Path.GetFileNameWithoutExtension(exportFilePath) + "(" + i + ")" + Path.GetExtension(exportFilePath);
                i++;
            }
            return tmpExportFilePath;
        }

        /// <summary>
        /// Every failure exits the process: a missing key, a missing install folder, or a version
        /// mismatch. OCREnginePath is assigned even when that folder does not exist.
        /// </summary>
        public static void CheckABBYYFineReaderEngine()
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(OCREngineKey);
            if (regKey != null)
            {
                OCREnginePath = (string)regKey.GetValue("InstallPath");
                if (Directory.Exists(OCREnginePath))
                {
                    string regVersion = (string)regKey.GetValue("Version");
                    // A missing "Version" value is null, and any string compares greater than
                    // null, so that case also exits.
                    if (OCREngineVersion.CompareTo(regVersion) != 0)
                    {
                        MessageBox.Show(String.Format(MDLocalize.GetString("Msg_OCREngineVersionNotMatch"), OCREngineVersion), twainAPName);
                        System.Environment.Exit(0);
                    }
                    bDIOCRInstalled = true;
                }
                else
                {
                    MessageBox.Show(MDLocalize.GetString("Msg_OCREngineNotFound"), twainAPName);
                    System.Environment.Exit(0);
                }
            }
            else
            {
                MessageBox.Show(MDLocalize.GetString("Msg_OCREngineNotFound"), twainAPName);
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// Returns normally when either framework key exists. Otherwise it builds a modal dialog in
        /// code, and every way out of it ends the process: the link, the OK button, or closing the
        /// dialog, after which ShowDialog returns and Exit runs.
        /// </summary>
        public static void CheckDotNetFramework4ClientProfile()
        {
            RegistryKey clientKey = Registry.LocalMachine.OpenSubKey(dotNetFramework4Client);
            RegistryKey fullKey = Registry.LocalMachine.OpenSubKey(dotNetFramework4Full);
            if ( clientKey == null && fullKey == null )
            {
                System.Windows.Forms.Form form = new System.Windows.Forms.Form();
                form.Text = twainAPName;
                form.MinimizeBox = false;
                form.MaximizeBox = false;
                form.AutoSize = true;
                form.StartPosition = FormStartPosition.CenterScreen;
                form.FormBorderStyle = FormBorderStyle.FixedDialog;

                System.Windows.Forms.Label lb = new System.Windows.Forms.Label();
                lb.Location = new Point(12, 12);
                lb.AutoSize = true;
                lb.Text = MDLocalize.GetString("Msg_DotNetFrameworkNotInstall");

                form.Controls.Add(lb);
                
                System.Windows.Forms.LinkLabel.Link link = new System.Windows.Forms.LinkLabel.Link();
                link.LinkData = dotNetFrameworkDownloadWebsite;

                System.Windows.Forms.LinkLabel linkLabel = new System.Windows.Forms.LinkLabel();
                linkLabel.AutoSize = true;
                linkLabel.Text = MDLocalize.GetString("Msg_MSDLWebsite");
                linkLabel.Links.Add(link);
                // The controls are stacked top to bottom, each 24 pixels below the previous one:
                // label, link, then OK button, and finally the form's bottom edge.
                linkLabel.Location = new Point(24, lb.Height + 24);
                linkLabel.LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel_LinkClicked);

                form.Controls.Add(linkLabel);
                // The form width follows the label width, and the OK button is centered against
                // that width.
                form.Width = lb.Width + 24;

                System.Windows.Forms.Button okButton = new System.Windows.Forms.Button();
                okButton.Text = MDLocalize.GetString("Utilities_OK");
                okButton.Location = new Point(form.Width / 2 - okButton.Width / 2, linkLabel.Bottom + 24);
                okButton.Click += new EventHandler(okButton_Click);
                form.Controls.Add(okButton);

                form.Height = okButton.Bottom + 24;
                form.ShowDialog();

                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// Opens the link's data through the shell and exits at once, without waiting for the
        /// started process.
        /// </summary>
        static void linkLabel_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(e.Link.LinkData as string);
            System.Environment.Exit(0);
        }

        static void okButton_Click(object sender, System.EventArgs e)
        {
            System.Environment.Exit(0);
        }

        /// <summary>
        /// Reads sizeOfBytes bytes from the reader's current position, advancing it, copies them to
        /// unmanaged memory and marshals them into the struct chosen by type. It returns the boxed
        /// struct for the caller to cast, or null for any type with no case. sizeOfBytes must be at
        /// least the marshalled size of that struct, because PtrToStructure reads that many bytes
        /// from the block.
        /// </summary>
        public static Object GetButtonScanFunctionStrcut(BinaryReader br, int sizeOfBytes, FunctionTypes type)
        {
            // If the stream ends early, fewer bytes are returned; the block is filled up with zeros
            // so that the struct is never copied from past the end of the buffer.
            byte[] stBytes = br.ReadBytes( sizeOfBytes );
            Array.Resize(ref stBytes, sizeOfBytes);
            IntPtr stPtr = Marshal.AllocHGlobal(stBytes.Length);
            Marshal.Copy(stBytes, 0, stPtr, stBytes.Length);
            Object setting = null;

            switch (type)
            {
                case FunctionTypes.ScanTo:
                {
                    setting = Marshal.PtrToStructure(stPtr, typeof(SD_ScanToSetting));
                    break;
                }
                case FunctionTypes.Copy:
                {
                    setting = Marshal.PtrToStructure(stPtr, typeof(SD_CopySetting));
                    break;
                }
                case FunctionTypes.Email:
                {
                    setting = Marshal.PtrToStructure(stPtr, typeof(SD_EmailSetting));
                    break;
                }
                case FunctionTypes.OCR:
                {
                    setting = Marshal.PtrToStructure(stPtr, typeof(SD_OCRSetting));
                    break;
                }
                case FunctionTypes.IDCardIdentify:
                {
                    setting = Marshal.PtrToStructure(stPtr, typeof(SD_IDCardIdentifySetting));
                    break;
                }
                case FunctionTypes.CardScan:
                {
                    setting = Marshal.PtrToStructure(stPtr, typeof(SD_CardScanSetting));
                    break;
                }
            }

            // PtrToStructure has already copied the fields into the returned object, so the
            // unmanaged block is no longer needed.
            Marshal.FreeHGlobal(stPtr);
            return setting;
        }

        /// <summary>
        /// Determines whether the specified directory is writable.
        /// </summary>
        /// <param name="dirPath">The directory.</param>
        /// <param name="throwIfFails">
        /// if set to <c>true</c> throws an exception if the directory is not writable.
        /// </param>
        /// <returns>
        ///   <c>true</c> if the specified directory is writable; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsDirectoryWritable(string dirPath, bool throwIfFails = false)
        {
            // Creates a randomly named file with a one-byte buffer and DeleteOnClose, so disposing
            // it removes the file again. Any exception, such as a missing directory or denied
            // access, gives false, or is rethrown unchanged when throwIfFails is set.
            try
            {
                using (var fs = File.Create(Path.Combine(dirPath, Path.GetRandomFileName()),
                  1, FileOptions.DeleteOnClose))
                { }
                return true;
            }
            catch
            {
                if (throwIfFails)
                    throw;
                else
                    return false;
            }
        }

        /// <summary>
        /// Only tests whether the PDF content-type key exists under the classes root; no
        /// application is launched or checked.
        /// </summary>
        public static bool CheckPdfReaderAvailable()
        {
            RegistryKey regKey = Registry.ClassesRoot.OpenSubKey(defaultPDFReader);
            if (regKey == null)
                return false;
            else
                return true;
        }

        /// <summary>
        /// DROPBOX and GOOGLEDRIVE are detected by database files under the user's profile folders.
        /// ONEDRIVE, and any other value, looks for a "UserFolder" value under one current-user key
        /// and then the other. As a side effect, oneDriveRegistryKey keeps the last key opened,
        /// which may be null or lack that value.
        /// </summary>
        public static bool CheckCloudInstalledStatus(CLOUD_TYPE type)
        {
            string cloudDBPath = null;
            bool bInstalled = false;
            switch (type)
            {
                case CLOUD_TYPE.DROPBOX:
                    {
                        cloudDBPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), "Dropbox\\host.db");
                        bInstalled = File.Exists(cloudDBPath);
                        break;
                    }
                case CLOUD_TYPE.GOOGLEDRIVE:
                    {
                        cloudDBPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "Google\\Drive\\user_default\\sync_config.db");
                        // Falls back to the sync_config.db directly under the Drive folder when
                        // the user_default one is absent.
                        if (!File.Exists(cloudDBPath))
                            cloudDBPath = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.LocalApplicationData), "Google\\Drive\\sync_config.db");
                        bInstalled = File.Exists(cloudDBPath);
                        break;
                    }
                case CLOUD_TYPE.ONEDRIVE:
                default:
                    {
                        oneDriveRegistryKey = Registry.CurrentUser.OpenSubKey(oneDriveOtherOSRegistryKey);
                        if (oneDriveRegistryKey != null)
                        {
                            if (oneDriveRegistryKey.GetValue("UserFolder") != null)
                            {
                                bInstalled = true;
                            }
                            else
                            {
                                // The second key is tried both when the first key is missing and
                                // when it exists without a "UserFolder" value.
                                oneDriveRegistryKey = Registry.CurrentUser.OpenSubKey(oneDriveWin81RegistryKey);
                                if (oneDriveRegistryKey != null && oneDriveRegistryKey.GetValue("UserFolder") != null)
                                {
                                    bInstalled = true;
                                }
                            }
                        }
                        else
                        {
                            oneDriveRegistryKey = Registry.CurrentUser.OpenSubKey(oneDriveWin81RegistryKey);
                            if (oneDriveRegistryKey != null && oneDriveRegistryKey.GetValue("UserFolder") != null)
                            {
                                bInstalled = true;
                            }
                        }
                        break;
                    }
            }
            return bInstalled;
        }

        /// <summary>
        /// Writes one block: a blank line with a header carrying the local time and date, the
        /// indented message, then a separator line. It neither flushes nor closes the writer, which
        /// the caller owns.
        /// </summary>
        public static void Log(string logMessage, TextWriter w)
        {
            w.Write("\r\nLog Entry : ");
            w.WriteLine("{0} {1}", DateTime.Now.ToLongTimeString(), DateTime.Now.ToLongDateString());
            w.WriteLine("  :{0}", logMessage);
            w.WriteLine("-------------------------------");
        }

        /// <summary>
        /// Echoes every line to the console until end of stream; the reader is left open.
        /// </summary>
        public static void DumpLog(StreamReader r)
        {
            string line;
            while ((line = r.ReadLine()) != null)
            {
                System.Console.WriteLine(line);
            }
        }

        /// <summary>
        /// The drive is found by comparing its Name, such as "C:\", with the root of filePath. A
        /// relative path has an empty root, and a UNC root never equals a drive name, so both give
        /// false. Example: fileSizeToCheck of 50 MB requires more than 150 MB (104,857,600 bytes of
        /// margin) free.
        /// </summary>
        public static bool CheckHDDAvailableFreeSpace(string filePath)
        {
            //to make sure that have 100 MB space left after save image
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.Name.Equals(Path.GetPathRoot(filePath)))
                {
                    return drive.AvailableFreeSpace > fileSizeToCheck + 1024 * 1024 * 100;
                }
            }

            return false;
        }

        /// <summary>
        /// Only checks that the DLL file exists in the application's startup folder.
        /// </summary>
        public static void CheckNecessaryDlls()
        {
            if(!File.Exists(Path.Combine(Application.StartupPath, "MiiAPAPI.dll")))
            {
                MessageBox.Show(MDLocalize.GetString("Msg_DllIncompleted"), twainAPName);
                System.Environment.Exit(0);
            }
        }

        /// <summary>
        /// Only the key's existence is checked; none of its values are read.
        /// </summary>
        public static void CheckScanWziardBio()
        {
            RegistryKey regKey = Registry.LocalMachine.OpenSubKey(SWBioKey);
            if(regKey == null)
            {
                MessageBox.Show(MDLocalize.GetString("Msg_SWBioNotInstall"), twainAPName);
                System.Environment.Exit(0);
            }
        }
    }

    #region *enum*
    public enum BOOK_SCAN_SIDE
    {
        NOT = 0,
        LEFT = 1,
        RIGHT = 2
    }
    /// <summary>
    /// Each member is a distinct power of two, so they can be combined with OR; COLOR_FRONT |
    /// GRAY_BACK is 0x11. Without a Flags attribute, ToString prints such combinations as numbers.
    /// </summary>
    public enum MULTIDATASTREAM
    {
        COLOR_FRONT = 0x0001,
        GRAY_FRONT = 0x0002,
        BW_FRONT = 0x0004,
        COLOR_BACK = 0x0008,
        GRAY_BACK = 0x0010,
        BW_BACK = 0x0020
    }
    public enum RESOLUTION{
        res_150,
        res_300,
        res_600
    }
    public enum COLORMODE{
	    GRAY8,
	    GRAY16,
    }
    public enum COMPRESS{
	    NONE,
	    LZW,
	    JPEG,
	    AUTO,
	    CCITT3,
	    CCITT4,
	    PACKBITS
    }
    public enum SCAN_TYPE{
	    NONE,
	    REPEAT,
	    AUTO,
	    BOOK_MANUAL,
	    BOOK_REPEAT,
	    BOOK_AUTO,
	    NORMAL_MPTO,
	    SWDUPLEX_MPTO,
	    CARD_MPTO,
	    SWDUPLEX
    }
    public enum FORMAT{
        TIFF,
        JPEG
    }
    public enum CLOUD_TYPE
    {
        DROPBOX,
        GOOGLEDRIVE,
        ONEDRIVE
    }
    public enum SCANADVANCED{
	    NONE,
	    AUTOPAPERDETECTION,
	    REPEAT
    }
    public enum FILTER
    {
        NONE,
        LUMINOSITY,
        HIGHPASS
    }
    public enum IMAGEPROPERTY
    {
        IMAGE_NAME = 0,
        CREATE_DATE,
        RAW_FILENAME,
        RAW_CONVERT_TO_8BITSIMAGE_RAW_FILENAME,
        RAW_DEPTH,
        RAW_PIXELTYPE,
        RAW_ROWBYTES,
        RAW_WIDTH,
        RAW_HEIGHT,
        RAW_XRES,
        RAW_YRES,
        IP_BRIGHTNESS,
        IP_CONTRAST,
        IP_SMOOTHING_STRENGTH,
        IP_SMOOTHING_PRESERVEDETAIL,
        IP_FILTER,
        IP_FILTER_INTENSITY,
        IP_ROTATION
    }
    public enum SCAN_MODE
    {
        NORMAL_SCAN,
        BOOK_SCAN,
        CARD_SCAN,
        SOFT_DUPLEX_SCAN,
    }
    public enum BOOK_SCAN_MODE
    {
        LEFT_HAND,
        RIGHT_HAND,
        UPWARD
    }
    public enum FILENAMINGMETHOD
    {
        SEQUENTIAL,
        DATESUFFIX,
        TEXTSUFFIX,
        BARCODE
    }
    /// <summary>
    /// Explicit numbers pin each member's value, so reordering the members does not change it.
    /// </summary>
    public enum FILE_FORMAT
    {
        BMP = 0,
        JPEG = 1,
        JPEG2K = 2,
        PDF = 3,
        PDFMP = 4,
        TIFF = 5,
        TIFFMP = 6
    }
    public enum OCR_PROFILE_TYPE
    {
        DOCUMENT = 0,
        BARCODE
    }
    public enum BTNSTATUS{
	    BTNSTATUS_NONE,
	    BTNSTATUS_SHOW,
	    BTNSTATUS_SCAN,
    }
    public enum PREFIX
    {
        NONE,
        DATE,
        TEXT
    }
    /// <summary>
    /// Each member selects the struct that GetButtonScanFunctionStrcut marshals.
    /// </summary>
    public enum FunctionTypes
    {
        ScanTo,
        Copy,
        Email,
        OCR,
        IDCardIdentify,
        CardScan
    }
    /// <summary>
    /// The values run 0 to 3 despite the hex notation, so they are not combinable flags:
    /// SaveAsFileName | SaveAsFileNameAndMulitipages equals SaveAsDirectory.
    /// </summary>
    public enum BARCODE_FUNCTION_TYPE
    {
        None = 0x0,
        SaveAsFileName = 0x1,
        SaveAsFileNameAndMulitipages = 0x2,
        SaveAsDirectory = 0x3
    }
    #endregion

    #region *structure*
    /// <summary>
    /// Has no StructLayout attribute, so it uses the default sequential layout; every field is
    /// 2-byte aligned, giving 8 + 256 + 6 + 98 = 368 bytes when marshalled.
    /// </summary>
    [Serializable]
    public struct MITW_APScanArgument
    {
	    public Int16 nScanMode;
	    public Int16 nAutoScanMode;
	    public Int16 nFileFormat;
	    public Int16 nBtnScanStatus;
	    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
	    public Byte[] sBtnScanSetting;
	    public Int16 bGetBarCodeFrame;
        public Int16 notavailable;
        public Int16 nSuffix;
	    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 49)] 
	    public Int16[] nReserved;
    }
    /// <summary>
    /// Packed to 2 bytes with sequential fields: 2 + 128 + 2 = 132 bytes precede the six nested
    /// settings structs, which are laid out one after another, followed by dwModeCode.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct SD_ButtonSetting
    {
        public ushort wButton;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 128)]
        public Byte[] szLabel;
        public ushort wFunction;
        public SD_ScanToSetting stScantoSetting;
        public SD_CopySetting stCopySetting;
        public SD_EmailSetting stEmailSetting;
        public SD_OCRSetting stOCRSetting;
        public SD_IDCardIdentifySetting stIDCardIdentifySetting;
        public SD_CardScanSetting stCardScanSetting;
        public uint dwModeCode;
    }
    /// <summary>
    /// With the default ANSI character set each char is one byte, and each bool marshals as a
    /// 4-byte Win32 BOOL. With Pack 2 the size is 256+64+4+4+2+4+4+256+4+2+4+22 = 626, matching
    /// CardScanSettingSize.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct SD_CardScanSetting
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szFilePath;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 64)]
        public char[] szFilePrefix;
        public bool bAutoFileSuffix;
        public int nStartNumber;
        public ushort wFileFormat;
        public bool bSaveasOneFile;
        public bool bSendtoApplication;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 256)]
        public char[] szAppFullPath;
        public bool bCombineImg;
        public ushort wCombineDirection;
        public bool bRetainEvenPages;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 22)]
        public Byte[] cReserved;
    }
    #endregion

    #region *PostScanThreadParam struct*
    /// <summary>
    /// Copying this struct copies the native pointer and the bitmap reference, not the pixel data.
    /// </summary>
    public struct PostScanThreadParam
    {
        public IntPtr dibImage;
        public System.Drawing.Bitmap image;
        public string saveFilePath;
    }
    #endregion

    /// <summary>
    /// The first five values equal the Win32 WM_SYSCOMMAND, MF_SEPARATOR, MF_BYPOSITION, MF_STRING
    /// and WM_HOTKEY constants; the last three are distinct menu item identifiers.
    /// </summary>
    public static class Constants
    {
        public const int SYSCOMMAND = 0x0112;
        public const int SEPARATOR = 0x800;
        public const int BYPOSITION = 0x400;
        public const int STRING = 0x0;
        public const int WM_HOTKEY_MSG_ID = 0x0312;
        public const int HelpSysMenuID = 1000;
        public const int AboutSysMenuID = 1001;
        public const int InfoSysMenuID = 1002;
    }
}
