using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Nortaro.Client.Interfaces
{
    /// <summary>
    /// Licensing of a client: activation, heartbeats, a user's licenses and sessions. With an offline
    /// data storage strategy set, the license info of a successful activation or heartbeat and the
    /// session of a successful open are kept for offline use.
    /// </summary>
    public interface INortaroProvisioningClientV2
    {
        Task<ApiResponse<LicenseInfoDto>> ActivateLicenseAsync(ActivateClientDto activateClient);
        Task<ApiResponse<LicenseInfoDto>> ActivateLicenseAsync(ActivateClientDto activateClient, CancellationToken cancellationToken);
        Task<ApiResponse<LicenseInfoDto>> AddHeartbeatAsync(AddHeartbeatDto heartbeat);
        Task<ApiResponse<LicenseInfoDto>> AddHeartbeatAsync(AddHeartbeatDto heartbeat, CancellationToken cancellationToken);
        Task<ApiResponse<ICollection<LicenseDto>>> GetLicensesByUserAsync(GetLicensesByUserDto licensesByUser);
        Task<ApiResponse<ICollection<LicenseDto>>> GetLicensesByUserAsync(GetLicensesByUserDto licensesByUser, CancellationToken cancellationToken);
        Task<ApiResponse<SessionStatusDto>> OpenSessionAsync(SessionRequestDto sessionRequest);
        Task<ApiResponse<SessionStatusDto>> OpenSessionAsync(SessionRequestDto sessionRequest, CancellationToken cancellationToken);
        Task<ApiResponse<string>> CloseSessionAsync(SessionRequestDto sessionRequest);
        Task<ApiResponse<string>> CloseSessionAsync(SessionRequestDto sessionRequest, CancellationToken cancellationToken);
    }
}
