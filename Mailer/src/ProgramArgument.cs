using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Linq;

namespace Mailer
{
    /// <summary>
    /// The mailer's command line: "/name:value" arguments, the convention the suite's tools share.
    /// log, folder, ini and version are needed by every run; the others may be left out.
    /// </summary>
    public class ProgramArgument
    {
        public const string argLog = "log";
        public const string argFolder = "folder";
        public const string argIni = "ini";
        public const string argVersion = "version";
        public const string argDump = "dump";
        public const string argSave = "save";
        public const string argSaveFEM = "savefem";
        public const string argXrefs = "xrefs";
        public const string argCrash = "crash";
        public const string argCulture = "culture";
        public const string argError = "error";

        private readonly NameValueCollection arguments = new NameValueCollection();

        public ProgramArgument(string[] args)
        {
            foreach (var arg in args)
            {
                var parts = arg.Split(new[] { ':' }, 2);
                if (parts.Length != 2)
                    continue;
                arguments[parts[0].TrimStart('/')] = parts[1];
            }
        }

        private string Get(string name)
        {
            return arguments[name] ?? "";
        }

        public bool IsValid
        {
            get { return new[] { argLog, argFolder, argIni, argVersion }.All(name => Get(name).Trim() != ""); }
        }

        public string GetDumpFile() { return Get(argDump); }

        public string GetPathLogFile() { return Get(argLog); }

        public bool IfExistLogFile() { return File.Exists(GetPathLogFile()); }

        /// <summary>
        /// The model saved at the time of the crash and its FEM save, "" when not given.
        /// </summary>
        public (string, string) GetPathTimeSave() { return (Get(argSave), Get(argSaveFEM)); }

        /// <summary>
        /// The external references of the model, separated by ';'.
        /// </summary>
        public List<string> GetXrefs()
        {
            return Get(argXrefs).Split(';').Where(x => x.Trim() != "").ToList();
        }

        public string GetPathFDCrashMailerFolder() { return Get(argFolder); }

        public bool isCrashMail() { return Get(argCrash) == "1"; }

        public string GetIniPath() { return Get(argIni); }

        public string GetCulture
        {
            get { return arguments[argCulture] ?? CultureInfo.CurrentUICulture.Name; }
        }

        public string GetErrorDescription { get { return Get(argError); } }

        public string GetProgramVersion { get { return Get(argVersion); } }
    }
}
