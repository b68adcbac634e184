/*
 * Forwards each licensing call to the matching area of the wrapped INortaroClientV2. DataGathering
 * handles consumption and usage heartbeats and their rollback. License handles assignments and
 * consumption balances. Provisioning handles activation, license lookup, heartbeats and sessions.
 * The client itself handles file reads and offline checks. No method inspects status codes or
 * catches exceptions, so each ApiResponse, and any failure that leaves ResilienceHelper, reaches
 * the caller as it is.
 */
using LicenseSystemLibrary.Desktop.Services;
using Nortaro.Client;
using Nortaro.Client.Interfaces;
using Nortaro.Client.Xml;
using System.Threading;

namespace LicenseSystemLibrary.Desktop.Services
{
    /// <summary>
    /// Thin pass-through over INortaroClientV2. Network calls go through ResilienceHelper retries,
    /// while the file and offline calls run directly with no retry.
    /// </summary>
    public class NortaroClientWrapper : INortaroClientWrapper
    {
        /// <summary>
        /// Set once in the constructor and used by every method; the constructor does not check it
        /// for null.
        /// </summary>
        private readonly INortaroClientV2 _client;

        public NortaroClientWrapper(INortaroClientV2 client)
        {
            _client = client;
        }
        /// <summary>
        /// Takes no token, so neither the helper nor the client call receives one.
        /// </summary>
        public async Task<ApiResponse<ICollection<ConsumptionDto>>> AddConsumptionHeartbeatAsync(FullConsumptionHeartbeatDto consumptionHeartbeat)
        {
            return await ResilienceHelper.ExecuteWithRetryAsync(async () =>
            {
                return await _client.DataGathering.AddConsumptionHeartbeatAsync(consumptionHeartbeat).ConfigureAwait(false);
            });
        }

        /// <summary>
        /// The caller's token is given to the helper, and the client call uses the innerToken that
        /// the helper hands to the delegate, not token itself.
        /// </summary>
        public async Task<ApiResponse<string>> AddUsageHeartbeatByNameAsync(FullUsageHeartbeatByNameDto usageHeartbeat, CancellationToken token)
        {
            return await ResilienceHelper.ExecuteWithRetryAsync(async (innerToken) =>
            {
                return await _client.DataGathering.AddUsageHeartbeatByNameAsync(usageHeartbeat, innerToken).ConfigureAwait(false);
            }, token);
        }

        public async Task<ApiResponse<ConsumptionDto>> RollbackConsumptionHeartbeatAsync(ConsumptionTransactionDto rollbackConsumptionHeartbeat, CancellationToken token)
        {
            return await ResilienceHelper.ExecuteWithRetryAsync(async (innerToken) =>
            {
                return await _client.DataGathering.RollbackConsumptionHeartbeatAsync(rollbackConsumptionHeartbeat, innerToken).ConfigureAwait(false);
            }, token);
        }

        public async Task<ApiResponse<ICollection<DeviceLicenseAssignmentDto>>> GetLicenseAssignmentsAsync(Guid licenseId)
        {
            return await ResilienceHelper.ExecuteWithRetryAsync(async () =>
            {
                // Only the license id is supplied; the seven further arguments are all passed as
                // null.
                return await _client.License.GetLicenseAssignmentsAsync(licenseId, null, null, null, null, null, null, null).ConfigureAwait(false);
            });
        }

        public async Task<ApiResponse<ICollection<ConsumptionBalanceDto>>> GetConsumptionBalanceAsync(Guid licenseId)
        {
            return await ResilienceHelper.ExecuteWithRetryAsync(async () =>
            {
                return await _client.License.GetConsumptionBalanceAsync(licenseId).ConfigureAwait(false);
            });
        }

        public async Task<ApiResponse<LicenseInfoDto>> ActivateLicenseAsync(ActivateClientDto activateClientDto)
        {
            return await ResilienceHelper.ExecuteWithRetryAsync(async () =>
             {
                 return await _client.Provisioning.ActivateLicenseAsync(activateClientDto).ConfigureAwait(false);
             });
        }
        public async Task<ApiResponse<ICollection<LicenseDto>>> GetLicensesByUserAsync(GetLicensesByUserDto userLicensesRequestData)
        {
            return await ResilienceHelper.ExecuteWithRetryAsync(async () =>
            {
                return await _client.Provisioning.GetLicensesByUserAsync(userLicensesRequestData).ConfigureAwait(false);
            });
        }
        public async Task<ApiResponse<LicenseInfoDto>> AddHeartbeatAsync(AddHeartbeatDto heartbeat)
        {
            return await ResilienceHelper.ExecuteWithRetryAsync(async () =>
             {
                 return await _client.Provisioning.AddHeartbeatAsync(heartbeat).ConfigureAwait(false);
             });
        }
        /// <summary>
        /// The ApiResponse is returned whatever its StatusCode; SessionManager checks the code
        /// itself because nothing here does.
        /// </summary>
        public async Task<ApiResponse<SessionStatusDto>> OpenSessionAsync(SessionRequestDto openSessionDto)
        {
            return await ResilienceHelper.ExecuteWithRetryAsync(async () =>
             {
                 return await _client.Provisioning.OpenSessionAsync(openSessionDto).ConfigureAwait(false);
             });
        }
        public async Task<ApiResponse<string>> CloseSessionAsync(SessionRequestDto closeSessionDto)
        {
            return await ResilienceHelper.ExecuteWithRetryAsync(async () =>
             {
                 return await _client.Provisioning.CloseSessionAsync(closeSessionDto).ConfigureAwait(false);
             });
        }
        /// <summary>
        /// These file and offline calls return the client's result as it is, and any exception from
        /// the client reaches the caller unchanged.
        /// </summary>
        public bool IsFileSignatureValid(string path)
        {
            return _client.IsFileSignatureValid(path);
        }
        public LicenseInfoDto ReadLicenseFile(string path)
        {
            return _client.ReadLicenseFile(path);
        }

        /// <summary>
        /// The version string is handed on unchanged, and the comparison is left to the client.
        /// </summary>
        public bool IsReleaseCompliant(LicenseInfoDto license, string version)
        {
            return _client.IsReleaseCompliant(license, version);
        }
        public ActivationDto ReadActivationFile(string path)
        {
            return _client.ReadActivationFile(path);
        }
        public ApiResponse<LicenseInfoDto> GetOfflineLicense()
        {
            return _client.GetOfflineLicense();
        }
    }
}
