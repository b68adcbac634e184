/*
 * Declares opening or reusing a session for a license, client, user and token key.
 */
using Nortaro.Client;

namespace LicenseSystemLibrary.Desktop.Services
{
    public interface ISessionManager
    {        
        Task<SessionStatusDto?> SetSession(LicenseDto license, string clientId, string userId, Guid tokenKey);
    }
}
