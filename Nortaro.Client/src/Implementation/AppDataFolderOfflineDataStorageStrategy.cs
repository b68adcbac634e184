/*
 * Stores license bytes with their signature, a session token and per-type line logs as files in
 * one folder, so they can be written while no network is reachable and read back later.
 * SetAppDataFolder must run before the other members, since every path is built from that folder
 * with Path.Combine. The other setters replace the default file names, and the next call uses the
 * new names. Writing license or session data and removing the session swallow any exception, while
 * the other reads and the line methods let file errors reach the caller.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Nortaro.Client.Interfaces;

namespace Nortaro.Client.Implementation
{
    /// <summary>
    ///     store case: if no network connection (at startup) is available, license  provisioning system
    ///     is storing the license into temporary folder (appdata/..)
    /// </summary>
    internal class AppDataFolderOfflineDataStorageStrategy : ITemporaryOfflineDataStorageStrategy
    {
        /// <summary>
        /// Stays null until SetAppDataFolder runs, and Path.Combine throws ArgumentNullException
        /// for a null part, so only ReadSessionData treats an unset folder as nothing stored.
        /// </summary>
        private string _appDataFolder;
        private string _licenseFileName = "license.json";
        private string _licenseSignatureFileName = "license_signature.txt";
        private string _sessionFileName = "session.token";

        public AppDataFolderOfflineDataStorageStrategy()
        {
        }

        void ITemporaryOfflineDataStorageStrategy.WriteLicenseInfo(byte[]? licenseInfo, string? signature)
        {
            try
            {
                // FileMode.Create creates or truncates the file as the stream opens, so each call
                // replaces the previous license. With a null licenseInfo the Write below throws
                // after that, leaving an empty license file and the signature file unchanged.
                using (var fs = new FileStream(Path.Combine(_appDataFolder, _licenseFileName), FileMode.Create, FileAccess.Write))
                {
                    fs.Write(licenseInfo, 0, licenseInfo.Length);
                    fs.Close();
                }

                // Reached only when the license bytes were written, because an exception above
                // skips this block; a StreamWriter given just a path overwrites the file.
                using (var sw = new StreamWriter(Path.Combine(_appDataFolder, _licenseSignatureFileName)))
                {
                    sw.Write(signature);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        (byte[]?, string?) ITemporaryOfflineDataStorageStrategy.ReadLicenseInfo()
        {
            var licenseFile = Path.Combine(_appDataFolder, _licenseFileName);
            var sigFile = Path.Combine(_appDataFolder, _licenseSignatureFileName);
            // Both files must exist, so a license is never returned without its signature.
            if (!File.Exists(licenseFile) || !File.Exists(sigFile)) return (null, null);

            var buffer = File.ReadAllBytes(licenseFile);
            var signature = File.ReadAllText(sigFile);
            return (buffer, signature);
        }

        void ITemporaryOfflineDataStorageStrategy.WriteSessionData(string sessionData)
        {
            try
            {
                using (var sw = new StreamWriter(Path.Combine(_appDataFolder, _sessionFileName)))
                {
                    sw.Write(sessionData);
                }
            }
            catch (Exception)
            {
                // ignored
            }
        }

        string? ITemporaryOfflineDataStorageStrategy.ReadSessionData()
        {
            // An unset or empty folder returns null instead of throwing, so callers can check for
            // a session before setup.
            if (string.IsNullOrEmpty(_appDataFolder)) return null;
            var filename = Path.Combine(_appDataFolder, _sessionFileName);
            if (!File.Exists(filename)) return null;
            return File.ReadAllText(filename);
        }

        void ITemporaryOfflineDataStorageStrategy.RemoveSessionData()
        {
            try
            {
                var filename = Path.Combine(_appDataFolder, _sessionFileName);
                if (File.Exists(filename)) File.Delete(filename);
            }
            catch (Exception)
            {
                // ignored
            }
        }

        void ITemporaryOfflineDataStorageStrategy.AppendLines(string typeName, IEnumerable<string> lines)
        {
            // File.AppendAllLines creates the file if it is absent, so repeated calls accumulate;
            // typeName "Usage" maps to "Usage.txt" in the folder.
            File.AppendAllLines(Path.Combine(_appDataFolder, $"{typeName}.txt"), lines);
        }

        IEnumerable<string> ITemporaryOfflineDataStorageStrategy.ReadLines(string typeName)
        {
            var filename = Path.Combine(_appDataFolder, $"{typeName}.txt");
            // A missing file means nothing was appended yet, and the result is an empty sequence
            // rather than null.
            if (!File.Exists(filename)) return Array.Empty<string>();

            IList<string> contentList = new List<string>();
            // Lines are copied into a list before the reader is disposed, so the result stays
            // usable after ClearLines deletes the file.
            using (var r = File.OpenText(filename))
            {
                string? content;
                while ((content = r.ReadLine()) != null) contentList.Add(content);
            }

            return contentList;
        }

        void ITemporaryOfflineDataStorageStrategy.ClearLines(string typeName)
        {
            var filename = Path.Combine(_appDataFolder, $"{typeName}.txt");
            if (File.Exists(filename)) File.Delete(filename);
        }

        #region Internal

        public void SetAppDataFolder(string appDataFolder)
        {
            _appDataFolder = appDataFolder;
            // Directory.CreateDirectory also creates any missing parent directories.
            if (!Directory.Exists(_appDataFolder)) Directory.CreateDirectory(_appDataFolder);
        }

        public void SetTempOfflineLicenseFilenames(string licenseFileName, string signatureFileName)
        {
            _licenseFileName = licenseFileName;
            _licenseSignatureFileName = signatureFileName;
        }
        
        public void SetTempOfflineSessionFilename(string sessionFileName)
        {
            _sessionFileName = sessionFileName;
        }

        #endregion

    }
}
