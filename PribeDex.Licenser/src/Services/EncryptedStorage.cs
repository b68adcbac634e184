using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace PribeDex.Licenser.Services
{
    /// <summary>
    /// Keeps the refresh token in the local application data folder, encrypted for the current
    /// Windows user.
    /// </summary>
    public class EncryptedStorage : IEncryptedStorage
    {
        private readonly string refreshTokenPath = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "PribeDex", "Licenser", "refresh_token.bin");

        /// <summary>
        /// The sign-in constants and the key that decodes them are blanked in this build: nothing
        /// is decoded, every value comes back empty, and sign-in cannot be reached.
        /// </summary>
        public string AES_Decrypt(string cipherText)
        {
            return string.Empty;
        }

        public void SaveRefreshToken(string refreshToken)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(refreshTokenPath));
            byte[] encrypted = ProtectedData.Protect(Encoding.UTF8.GetBytes(refreshToken), null, DataProtectionScope.CurrentUser);
            File.WriteAllBytes(refreshTokenPath, encrypted);
        }

        /// <summary>
        /// Null when no refresh token is kept.
        /// </summary>
        public string LoadRefreshToken()
        {
            if (!File.Exists(refreshTokenPath))
            {
                return null;
            }

            byte[] decrypted = ProtectedData.Unprotect(File.ReadAllBytes(refreshTokenPath), null, DataProtectionScope.CurrentUser);
            return Encoding.UTF8.GetString(decrypted);
        }

        public void ClearRefreshToken()
        {
            if (File.Exists(refreshTokenPath))
            {
                File.Delete(refreshTokenPath);
            }
        }
    }
}
