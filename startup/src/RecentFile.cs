using System;
using System.Collections.Generic;
using System.IO;

namespace startup
{
    /// <summary>
    /// A project opened lately, read from recentfiles.txt in the launcher's own folder: one line a
    /// file, holding the module (an FDModule name), the folder and the file name, separated by tabs.
    /// </summary>
    public class RecentFile
    {
        public Kernel.FDModule idModule { get; set; }

        public string FolderName { get; set; }

        public string FileName { get; set; }

        /// <summary>
        /// Lines that do not hold three fields with a known module are skipped; no file, no entries.
        /// </summary>
        public static List<RecentFile> ReadAll()
        {
            var recentFiles = new List<RecentFile>();
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "recentfiles.txt");
            if (!File.Exists(path))
                return recentFiles;

            foreach (string line in File.ReadAllLines(path))
            {
                string[] fields = line.Split('\t');
                if (fields.Length == 3 && Enum.TryParse(fields[0], out Kernel.FDModule eModule))
                    recentFiles.Add(new RecentFile { idModule = eModule, FolderName = fields[1], FileName = fields[2] });
            }
            return recentFiles;
        }
    }
}
