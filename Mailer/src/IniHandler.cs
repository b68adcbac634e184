using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Mailer
{
    /// <summary>
    /// Reads and writes "key=value" lines under "[section]" headers of an ini file. Section and
    /// key names are matched without regard to case, as Windows' profile functions do.
    /// </summary>
    public class IniHandler
    {
        string path;

        public IniHandler(string INIPath)
        {
            path = INIPath;
        }

        private List<string> ReadLines()
        {
            return File.Exists(path) ? File.ReadAllLines(path).ToList() : new List<string>();
        }

        private static bool IsSection(string line, string Section)
        {
            line = line.Trim();
            return line.StartsWith("[") && line.EndsWith("]") && string.Equals(line.Substring(1, line.Length - 2).Trim(), Section, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Gives the index of the key's line in the section, or -1; sectionEnd is the index after
        /// the section's last line, or -1 when the section is missing.
        /// </summary>
        private static int FindKey(List<string> lines, string Section, string Key, out int sectionEnd)
        {
            sectionEnd = -1;
            bool inSection = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string line = lines[i].Trim();
                if (line.StartsWith("["))
                {
                    if (inSection)
                        return -1;
                    inSection = IsSection(line, Section);
                    if (inSection)
                        sectionEnd = i + 1;
                    continue;
                }
                if (!inSection)
                    continue;
                if (line != "")
                    sectionEnd = i + 1;
                int eq = line.IndexOf('=');
                if (eq > 0 && string.Equals(line.Substring(0, eq).Trim(), Key, StringComparison.OrdinalIgnoreCase))
                    return i;
            }
            return -1;
        }

        public void IniWriteValue(string Section, string Key, string Value)
        {
            var lines = ReadLines();
            int sectionEnd;
            int i = FindKey(lines, Section, Key, out sectionEnd);
            if (i >= 0)
                lines[i] = Key + "=" + Value;
            else if (sectionEnd >= 0)
                lines.Insert(sectionEnd, Key + "=" + Value);
            else
                lines.AddRange(new[] { "[" + Section + "]", Key + "=" + Value });
            File.WriteAllLines(path, lines);
        }

        /// <summary>
        /// "" when the file, the section or the key is missing.
        /// </summary>
        public string IniReadValue(string Section, string Key)
        {
            var lines = ReadLines();
            int sectionEnd;
            int i = FindKey(lines, Section, Key, out sectionEnd);
            return i < 0 ? "" : lines[i].Substring(lines[i].IndexOf('=') + 1).Trim();
        }
    }
}
