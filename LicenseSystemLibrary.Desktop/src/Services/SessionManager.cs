/*
 * Keeps one session open with the licensing API and reopens it only when needed. SetSession picks
 * a session id from the license's user entry. It then either returns the cached status or opens a
 * session through the client wrapper and replaces the cache. A session is reopened when the cached
 * one is invalid or was last modified more than two minutes ago.
 */
using LicenseSystemLibrary.Desktop.Models;
using Nortaro.Client;
namespace LicenseSystemLibrary.Desktop.Services
{
    public class SessionManager : ISessionManager
    {
        private readonly INortaroClientWrapper _nortaroClient;
        private readonly IConsumptionManager _consumptionManager;
        /// <summary>
        /// A single cached status for the whole instance, not keyed by user, client or license; any
        /// caller gets it back while it is still fresh.
        /// </summary>
        private SessionStatusDto _sessionStatus = new SessionStatusDto();
        private readonly TimeSpan _sessionLength = TimeSpan.FromMinutes(5);
        private readonly TimeSpan _refreshLength = TimeSpan.FromMinutes(2);
        public SessionManager(
            INortaroClientWrapper nortaroClient,
            NortaroSettings settings,
            IConsumptionManager consumptionManager
        )
        {
            _nortaroClient = nortaroClient;
            _consumptionManager = consumptionManager;
        }
        private async Task<SessionStatusDto?> OpenSessionAsync(
            Guid licenseId,
            string clientId,
            string userId,
            Guid sessionId
        )
        {
            var openSessionDto = new SessionRequestDto
            {
                License_id = licenseId,
                Client_id = clientId,
                User_id = userId,
                Session_id = sessionId,
                Checkout_period = (int)_sessionLength.TotalMinutes
            };
            var response = await _nortaroClient.OpenSessionAsync(openSessionDto).ConfigureAwait(false);

            switch (response.StatusCode)
            {
                case 200:
                    return response.Result;
                case 409:
                    // Only error id 12006 on a 409 raises AllowedSessionsReachedException; every
                    // other outcome falls through to SessionNotOpenedException.
                    if (response.Error.Id == 12006)
                        throw new AllowedSessionsReachedException(response.Error.Message);
                    break;
            }
            throw new SessionNotOpenedException("Session could not be opened");
        }
        private bool IsSessionRefreshNeeded(SessionStatusDto sessionStatus)
        {
            if (!sessionStatus.Is_session_valid)
                return true;
            long nowMs = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            long? lastMs = sessionStatus.Session_modified_date?.ToUnixTimeMilliseconds();
            // If Session_modified_date is null, the difference is null and the comparison is
            // false, so no refresh happens. Example: a session modified 90 s ago gives 90000 >
            // 120000, false, so it is reused; one modified 150 s ago is reopened.
            long? lastHeartbeatMillis = nowMs - lastMs;
            return lastHeartbeatMillis > _refreshLength.TotalMilliseconds;
        }
        public async Task<SessionStatusDto> SetSession(LicenseDto license, string clientId, string userId, Guid tokenKey)
        {
            // Computed before the freshness check, so a user missing from License_users throws
            // even when the cached status would be returned.
            var sessionId = GetSessionId(license, clientId, userId);
            if (!IsSessionRefreshNeeded(_sessionStatus))
            {
                return _sessionStatus;
            }
            _sessionStatus = await OpenSessionAsync(license.Id, clientId, userId, sessionId);
            return _sessionStatus;
        }

        private Guid GetSessionId(LicenseDto license, string clientId, string userId)
        {
            var user = license.License_users.FirstOrDefault(u => u.User_id == userId) ?? throw new Exception("User not found in license");
            // The user's first active session id is reused when present; otherwise a new Guid is
            // used.
            var sessionId = user.Active_sessions?.FirstOrDefault()?.Session_id;
            return sessionId ?? Guid.NewGuid();
        }
    }
}
