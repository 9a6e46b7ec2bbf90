using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.Win32;
using Xunit;

namespace zeus.Tests
{
    /// <summary>
    /// Records in Mono's registry what the application's installer would, before MDUtilities is
    /// first touched, since its static constructor ends the process when the install key is
    /// missing. Every test class shares it through the "Installed" collection.
    /// </summary>
    public class Installed
    {
        public const string ZeusKey = @"Software\Torviza\MiBio Fluo";
        public static readonly string InstallPath = NewFolder();
        public static readonly string Executable = new Uri(typeof(Installed).Assembly.CodeBase).LocalPath;

        public Installed()
        {
            Record(ZeusKey, "InstallPath", InstallPath);
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            return folder;
        }

        public static void Record(string key, string name, string value)
        {
            using (RegistryKey regKey = Registry.LocalMachine.CreateSubKey(key))
            {
                regKey.SetValue(name, value);
            }
        }

        /// <summary>
        /// Runs one check of MDUtilities in a process of its own, on a registry of its own, since
        /// the checks end the process. Gives what it printed: the texts of the dialog that the
        /// check showed, then "returned" if the check returned.
        /// </summary>
        public static string Run(params string[] args)
        {
            ProcessStartInfo info = new ProcessStartInfo("mono", "\"" + Executable + "\" " +
                String.Join(" ", args.Select(a => "\"" + a + "\"")));
            info.UseShellExecute = false;
            info.RedirectStandardOutput = true;
            info.EnvironmentVariables["MONO_REGISTRY_PATH"] = NewFolder();
            using (Process process = Process.Start(info))
            {
                if (!process.WaitForExit(60000))
                    process.Kill();
                Assert.Equal(0, process.ExitCode);
                return process.StandardOutput.ReadToEnd();
            }
        }

        /// <summary>
        /// The child of Run: args[0] is the check (".cctor" for the static constructor), then key,
        /// name and value triples to record first. A timer prints the caption and the controls'
        /// texts of each dialog shown, and presses its first button.
        /// </summary>
        public static void Main(string[] args)
        {
            for (int i = 1; i + 2 < args.Length; i += 3)
                Record(args[i], args[i + 1], args[i + 2]);

            Timer timer = new Timer();
            timer.Interval = 500;
            timer.Tick += (sender, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                {
                    Console.WriteLine(form.Text);
                    foreach (Control control in form.Controls)
                        Console.WriteLine(control.Text);
                    form.Controls.OfType<Button>().First().PerformClick();
                }
            };
            timer.Start();

            if (args[0] == ".cctor")
                RuntimeHelpers.RunClassConstructor(typeof(MDUtilities).TypeHandle);
            else
                typeof(MDUtilities).GetMethod(args[0]).Invoke(null, null);
            Console.WriteLine("returned");
        }
    }

    [CollectionDefinition("Installed")]
    public class InstalledCollection : ICollectionFixture<Installed>
    {
    }
}
