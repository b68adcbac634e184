/*
 * Compresses one file into an archive by running an external archiver found beside the running
 * assembly. The archive is deleted again when DeleteFiles is called or when the object is
 * finalized.
 */
using System;
using System.IO;

using System.Windows.Forms;


using System.Diagnostics;

namespace Mailer
{
    public class GZIPFile
    {
        string sPathSource = "";
        string sPathDestination = "";

        private delegate string DecorateQuotation(string i);

        public GZIPFile(string sPathFiletoZip, string sPathDestinationFolder, string pfx)
        {
            sPathSource = sPathFiletoZip;
            // Example: file "C:\logs\a.log", folder "C:\tmp" and pfx "r1" give
            // "C:\tmp\r1_a.log.7z".
            sPathDestination = Path.Combine(sPathDestinationFolder, pfx + "_" + Path.GetFileName(sPathFiletoZip) + ".7z");
        }

        /// <summary>
        /// Runs DeleteFiles during garbage collection, so the archive can disappear once nothing
        /// references this object.
        /// </summary>
        ~GZIPFile()
        {
            DeleteFiles();
        }

        public void DeleteFiles()
        {
            try
            {
                // Errors such as a locked or missing file are swallowed.
                File.Delete(sPathDestination);
            }
            catch
            {
            }

        }

        /// <summary>
        /// Returns false for an empty or missing source. Otherwise it starts the archiver with the
        /// add command and waits for it to exit, and only then hands back the destination path in
        /// sPathZippedFile.
        /// </summary>
        public bool Compress(ref string sPathZippedFile)
        {
            sPathZippedFile = "";
            if (sPathSource.Length <= 0) return false;
            if (!File.Exists(sPathSource)) return false;
             try
            {   
                DecorateQuotation qt = (x) => $"\"{x}\"";

                Process extProcess = Process.Start(new ProcessStartInfo(Path.Combine(Path.GetDirectoryName(new Uri(System.Reflection.Assembly.GetExecutingAssembly().CodeBase).LocalPath), "7zr.exe"), 
                    "a" + " " + qt(sPathDestination) + " " + qt(sPathSource))
                {
                    CreateNoWindow = true,
                    UseShellExecute = false
                });
                extProcess.WaitForExit();
	            extProcess.Close();
            }
            catch(Exception e)
            {
                return false;
            }
            sPathZippedFile = sPathDestination;
            return true;
        }
    }
}
