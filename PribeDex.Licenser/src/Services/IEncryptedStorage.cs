/*
 * AES_Decrypt plus saving, loading and clearing of the refresh token.
 */
namespace PribeDex.Licenser.Services
{
    public interface IEncryptedStorage
    {
        string AES_Decrypt(string cipherText);
        void SaveRefreshToken(string refreshToken);
        string LoadRefreshToken();
        void ClearRefreshToken();
    }
}
