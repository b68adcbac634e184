/*
 * Abstracts where offline data is kept: license bytes with their signature, a session string, and
 * lists of text lines kept separately for each typeName.
 */
using System.Collections.Generic;

namespace Nortaro.Client.Interfaces;

public interface ITemporaryOfflineDataStorageStrategy
{
    void WriteLicenseInfo(byte[] licenseInfo, string signature);
    (byte[] LicenseInfo, string Signature) ReadLicenseInfo();
    void WriteSessionData(string sessionData);
    string ReadSessionData();
    void RemoveSessionData();
    void AppendLines(string typeName, IEnumerable<string> lines);
    IEnumerable<string> ReadLines(string typeName);
    void ClearLines(string typeName);
}
