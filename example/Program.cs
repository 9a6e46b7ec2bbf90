/*
 * Runs the library end to end as a console program: first the start-up checks, then a thumbnail
 * and a log entry for each image path given as an argument, and finally a report of which helper
 * programs are installed. The start-up checks either return or show a dialog and end the process,
 * so reaching the loop means all of them passed. Before the free-space check reads
 * MDUtilities.fileSizeToCheck, each image's size is stored there, so the size used is always the
 * size of the image being saved.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace zeus.Example
{
    /// <summary>
    /// Calls the library as its application does: the start-up checks, then for each image named
    /// on the command line a thumbnail saved under a free name in DefaultSaveDirectory, with a log
    /// entry in APLogFilename there.
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            // If what a check looks for is missing, it shows its dialog and ends the process
            // instead of returning.
            MDUtilities.CheckDotNetFramework4ClientProfile();
            MDUtilities.CheckScanWziardBio();
            MDUtilities.CheckNecessaryDlls();
            MDUtilities.CheckABBYYFineReaderEngine();
            // The tests show that this is true only when another process runs under this process's
            // own name.
            if (MDUtilities.CheckAppRunningStatus())
            {
                Console.WriteLine(MDUtilities.twainAPName + " is already running.");
                return 1;
            }

            string saveDirectory = MDUtilities.DefaultSaveDirectory;
            string logPath = Path.Combine(saveDirectory, MDUtilities.APLogFilename);
            foreach (string imagePath in args)
            {
                // CheckHDDAvailableFreeSpace reads this static field, so it has to be set before
                // that check runs for each image.
                MDUtilities.fileSizeToCheck = new FileInfo(imagePath).Length;
                if (!MDUtilities.CheckAndCreateDirectory(saveDirectory) || !MDUtilities.IsDirectoryWritable(saveDirectory) ||
                    !MDUtilities.CheckHDDAvailableFreeSpace(logPath))
                {
                    Console.WriteLine("Cannot save in " + saveDirectory);
                    return 1;
                }

                Bitmap bmp = new Bitmap(imagePath);
                // With true for a thumbnail, a 400x200 image gives 190x95 and a 300x300 image
                // gives 120x120.
                Point size = MDUtilities.CalculateThumbNailWidthHeight(bmp.Width, bmp.Height, true);
                Image thumbNail = MDUtilities.GetThumbNail(bmp, size.X, size.Y);
                // If the .png name is taken, the name gets (1), then (2), and so on before the
                // extension, so no earlier thumbnail is overwritten.
                string savePath = MDUtilities.AutoAddIndexToFileName(
                    Path.Combine(saveDirectory, Path.GetFileNameWithoutExtension(imagePath) + ".png"));
                // A stream, since the name may hold a backslash that only MONO_IOMAP maps.
                using (FileStream fs = File.Create(savePath))
                {
                    thumbNail.Save(fs, ImageFormat.Png);
                }
                // AppendText creates the log on the first entry and adds to it after that.
                using (StreamWriter w = File.AppendText(logPath))
                {
                    MDUtilities.Log(String.Format("{0}: {1}x{2} thumbnail saved as {3}", imagePath, thumbNail.Width, thumbNail.Height, savePath), w);
                }
                thumbNail.Dispose();
            }
            // With no arguments nothing is logged, and the log may not exist yet.
            if (File.Exists(logPath))
            {
                using (StreamReader r = File.OpenText(logPath))
                {
                    // DumpLog writes each line of the log to the console.
                    MDUtilities.DumpLog(r);
                }
            }

            Console.WriteLine("PDF reader installed: " + MDUtilities.CheckPdfReaderAvailable());
            foreach (CLOUD_TYPE type in Enum.GetValues(typeof(CLOUD_TYPE)))
            {
                Console.WriteLine(type + " installed: " + MDUtilities.CheckCloudInstalledStatus(type));
            }
            return 0;
        }
    }
}
