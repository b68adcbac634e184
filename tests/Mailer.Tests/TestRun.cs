using System;
using System.IO;
using System.Linq;
using Mailer;

namespace Mailer.Tests
{
    /// <summary>
    /// A run's own folder with the files the main program hands the mailer: log, ini, mailer folder.
    /// </summary>
    class TestRun
    {
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "Mailer.Tests", Guid.NewGuid().ToString("N"));
        public string Log { get { return Path.Combine(Folder, "fd.log"); } }
        public string Ini { get { return Path.Combine(Folder, "mailer.ini"); } }

        public TestRun(string ini = "[Version]\nCurrent=97.0.1\nNew=97.0.1\n")
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllText(Log, "log of the crashed run");
            File.WriteAllText(Ini, ini);
        }

        public string MakeFile(string name, int bytes)
        {
            string path = Path.Combine(Folder, name);
            File.WriteAllBytes(path, Enumerable.Range(0, bytes).Select(i => (byte)(i * 7)).ToArray());
            return path;
        }

        public string[] Args(params string[] more)
        {
            return new[] { "/log:" + Log, "/folder:" + Folder, "/ini:" + Ini, "/version:FEM-Design 97" }.Concat(more).ToArray();
        }

        public ProgramArgument Arguments(params string[] more)
        {
            return new ProgramArgument(Args(more));
        }
    }
}
