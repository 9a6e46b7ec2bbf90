/*
 * Tests the start-up checks that end the process when something is missing, by running each one
 * through Installed.Run. Run starts a child process with a registry of its own, records the given
 * key, name and value triples, and calls the check. The captured output holds the caption and
 * control texts of any dialog shown, followed by "returned" if the check came back. Each test
 * compares that output with either "returned\n" or the dialog's lines.
 */
using System;
using System.IO;
using System.Linq;
using Xunit;

namespace zeus.Tests
{
    /// <summary>
    /// The checks that show a message and end the process when what they look for is missing.
    /// Each runs in a process of its own; see Installed.Run.
    /// </summary>
    [Collection("Installed")]
    public class ExitTests
    {
        /// <summary>
        /// The output when the check shows a dialog whose caption is the product name and whose
        /// only control text is OK, which is then pressed.
        /// </summary>
        private const string Message = "Torviza MiBio Fluo\nOK\n";
        private const string OCREngineKey = @"Software\Torviza\ABBYY FineReader Engine V11 for Torviza";

        /// <summary>
        /// Runs the check once the application's install key is recorded, then what is given.
        /// </summary>
        private static string Check(string check, params string[] recorded)
        {
            // Puts the install key first, because the static constructor runs before any check and
            // would end the child process without it. For example, Check("X", k, "Version",
            // "11.10.00") runs X with the arguments ZeusKey, InstallPath, path, k, Version,
            // 11.10.00.
            return Installed.Run(new string[] { check, Installed.ZeusKey, "InstallPath", Installed.InstallPath }.Concat(recorded).ToArray());
        }

        [Fact]
        public void InstallCheckEndsWithoutKeyOrFolder()
        {
            // Nothing is recorded here, so the missing install key ends the static constructor
            // with the dialog.
            Assert.Equal(Message, Installed.Run(".cctor"));
            // A key whose InstallPath names a folder that does not exist ends the process as well.
            Assert.Equal(Message, Check(".cctor", Installed.ZeusKey, "InstallPath", "/no/such/folder"));
        }

        [Fact]
        public void OCREngineCheckNeedsEngineOfVersion()
        {
            // The check returns only when the engine key names an existing folder and its Version
            // is 11.10.00.
            Assert.Equal("returned\n", Check("CheckABBYYFineReaderEngine",
                OCREngineKey, "InstallPath", Installed.InstallPath, OCREngineKey, "Version", "11.10.00"));
            // With no engine key recorded, the check shows the dialog.
            Assert.Equal(Message, Check("CheckABBYYFineReaderEngine"));
            Assert.Equal(Message, Check("CheckABBYYFineReaderEngine",
                OCREngineKey, "InstallPath", "/no/such/folder", OCREngineKey, "Version", "11.10.00"));
            // Any other version, such as 11.10.01, also gets the dialog.
            Assert.Equal(Message, Check("CheckABBYYFineReaderEngine",
                OCREngineKey, "InstallPath", Installed.InstallPath, OCREngineKey, "Version", "11.10.01"));
        }

        [Fact]
        public void DotNetFrameworkCheckShowsLinkAndEnds()
        {
            // An Install value of "1" under the .NET 4 Full setup key is enough for the check to
            // return.
            Assert.Equal("returned\n", Check("CheckDotNetFramework4ClientProfile",
                @"Software\Microsoft\Net Framework Setup\NDP\v4\Full", "Install", "1"));
            // Without that key, the dialog shows four lines: the caption, the not-installed
            // message, the website text and the OK text.
            Assert.Equal(String.Join("\n", "Torviza MiBio Fluo", MDLocalize.GetString("Msg_DotNetFrameworkNotInstall"),
                MDLocalize.GetString("Msg_MSDLWebsite"), MDLocalize.GetString("Utilities_OK")) + "\n",
                Check("CheckDotNetFramework4ClientProfile"));
        }

        [Fact]
        public void NecessaryDllsCheckLooksBesideExecutable()
        {
            // The child runs this same executable, so the check looks in the test assembly's
            // folder.
            string dll = Path.Combine(Path.GetDirectoryName(Installed.Executable), "MiiAPAPI.dll");
            Assert.Equal(Message, Check("CheckNecessaryDlls"));
            // An empty file passes, so only whether the file exists matters.
            File.WriteAllText(dll, String.Empty);
            try
            {
                Assert.Equal("returned\n", Check("CheckNecessaryDlls"));
            }
            finally
            {
                // The file is removed so that later runs find it missing again.
                File.Delete(dll);
            }
        }

        [Fact]
        public void ScannerDriverCheckNeedsKey()
        {
            Assert.Equal("returned\n", Check("CheckScanWziardBio", @"Software\Torviza\ScanWizard Bio", "InstallPath", Installed.InstallPath));
            Assert.Equal(Message, Check("CheckScanWziardBio"));
        }

        [Fact]
        public void EveryMessageKeyHasText()
        {
            // These are the resource keys the checks' dialogs use, and each one must have text.
            foreach (string key in new string[] { "Msg_DIInstalled", "Msg_OCREngineVersionNotMatch", "Msg_OCREngineNotFound",
                "Msg_DotNetFrameworkNotInstall", "Msg_MSDLWebsite", "Utilities_OK", "Msg_DllIncompleted", "Msg_SWBioNotInstall" })
            {
                Assert.False(String.IsNullOrEmpty(MDLocalize.GetString(key)), key);
            }
            // Msg_DIInstalled is a format string that takes the product name as {0}.
            Assert.Equal("Torviza MiBio Fluo is not installed correctly. Please install Torviza MiBio Fluo again.",
                String.Format(MDLocalize.GetString("Msg_DIInstalled"), "Torviza MiBio Fluo"));
        }
    }
}
