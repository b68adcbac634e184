using System;

namespace Mailer
{
    /// <summary>
    /// The version data that the main program keeps in the local ini, section [Version]: the
    /// installed version (Current), the newest one on the web (New), where to download it
    /// (URLDownload) and the encrypted SMTP server list published with it (CryptedParams).
    /// </summary>
    public class webVersionIni
    {
        public const string sectionVersion = "Version";

        public bool valid;
        public Version currentVersion;
        public Version newVersion;
        public string URLDownload;
        public string CryptedParams;

        /// <summary>
        /// valid only when both versions are there and readable.
        /// </summary>
        public webVersionIni(string iniPath)
        {
            IniHandler ini = new IniHandler(iniPath);
            URLDownload = ini.IniReadValue(sectionVersion, "URLDownload");
            CryptedParams = ini.IniReadValue(sectionVersion, "CryptedParams");
            valid = Version.TryParse(ini.IniReadValue(sectionVersion, "Current"), out currentVersion)
                && Version.TryParse(ini.IniReadValue(sectionVersion, "New"), out newVersion);
        }
    }
}
