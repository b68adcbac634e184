/*
 * Checks the mailer's command-line parsing and its INI handling. Arguments take the form
 * /name:value, and a valid set needs non-empty log, folder, ini and version values. INI writes go
 * into the named section, matched without regard to case, append a missing section or key, and
 * keep comments and blank lines. A version file is valid only with both a current version and a
 * new version that parses.
 */
using System.IO;
using Xunit;

namespace Mailer.Tests
{
    public class ArgumentsAndIniTests
    {
        [Fact]
        public void ProgramArgument_ReadsNameValueArgumentsAndNeedsLogFolderIniAndVersion()
        {
            // The stray argument without a slash is ignored, and the xrefs value is split on
            // semicolons with the empty part dropped.
            var args = new ProgramArgument(new[] { "/log:C:\\run\\fd.log", "/folder:C:\\crash", "/ini:C:\\fd.ini", "/version:FEM-Design 97",
                "/crash:1", "/xrefs:C:\\a.dwg;;C:\\b.dwg", "/save:C:\\m.str", "stray" });

            Assert.True(args.IsValid);
            Assert.Equal("C:\\run\\fd.log", args.GetPathLogFile());
            Assert.True(args.isCrashMail());
            Assert.Equal(new[] { "C:\\a.dwg", "C:\\b.dwg" }, args.GetXrefs());
            // Only a path is given to save, so the second element of the pair comes back empty.
            Assert.Equal(("C:\\m.str", ""), args.GetPathTimeSave());
            Assert.Equal("", args.GetDumpFile());
            // No file exists at the log path, so this is false.
            Assert.False(args.IfExistLogFile());

            Assert.False(new ProgramArgument(new[] { "/log:a", "/folder:b", "/ini:c" }).IsValid);
            // An empty value counts the same as a missing argument.
            Assert.False(new ProgramArgument(new[] { "/log:a", "/folder:b", "/ini:", "/version:d" }).IsValid);
            Assert.False(new ProgramArgument(new[] { "/log:a", "/folder:b", "/ini:c", "/version:d", "/crash:0" }).isCrashMail());
        }

        [Fact]
        public void IniHandler_WritesIntoItsSectionAndReadsWithoutRegardToCase()
        {
            var run = new TestRun("; written by the main program\n[Version]\nCurrent=97.0.1\n\n[Other]\nparams=x\n");
            var ini = new IniHandler(run.Ini);

            ini.IniWriteValue("SMTP", "params", "a=b");
            ini.IniWriteValue("version", "New", "98.0");
            // Writing a key in another case replaces the existing entry and takes the new
            // spelling, as the file check at the end shows.
            ini.IniWriteValue("Other", "PARAMS", "y");

            Assert.Equal("a=b", ini.IniReadValue("smtp", "PARAMS"));
            Assert.Equal("98.0", ini.IniReadValue("Version", "new"));
            Assert.Equal("y", ini.IniReadValue("Other", "params"));
            // Keys are looked up only in their own section, and Current lives under Version.
            Assert.Equal("", ini.IniReadValue("Other", "Current"));
            // A file that does not exist reads as an empty string rather than failing.
            Assert.Equal("", new IniHandler(Path.Combine(run.Folder, "none.ini")).IniReadValue("Version", "Current"));
            // The new key goes after the last entry of Version but before the blank line, and the
            // missing SMTP section is appended at the end.
            Assert.Equal(new[] { "; written by the main program", "[Version]", "Current=97.0.1", "New=98.0", "", "[Other]", "PARAMS=y", "[SMTP]", "params=a=b" },
                File.ReadAllLines(run.Ini));
        }

        [Fact]
        public void WebVersionIni_IsValidOnlyWithBothVersions()
        {
            var full = new webVersionIni(new TestRun("[Version]\nCurrent=97.0.1\nNew=98.1\nURLDownload=http://127.0.0.1/d\nCryptedParams=abc\n").Ini);
            Assert.True(full.valid);
            Assert.Equal(new System.Version(98, 1), full.newVersion);
            Assert.Equal("http://127.0.0.1/d", full.URLDownload);
            Assert.Equal("abc", full.CryptedParams);

            // A new version that does not parse, or a missing current version, makes the file
            // invalid.
            Assert.False(new webVersionIni(new TestRun("[Version]\nCurrent=97.0.1\nNew=latest\n").Ini).valid);
            Assert.False(new webVersionIni(new TestRun("[Version]\nNew=98.1\n").Ini).valid);
        }
    }
}
