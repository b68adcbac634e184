/*
 * Declares one contract for licensing work: asynchronous calls that each return an ApiResponse
 * around their result, and synchronous members that read or check license and activation data
 * locally.
 */
using Nortaro.Client;
using Nortaro.Client.Xml;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace LicenseSystemLibrary.Desktop.Services
{
    public interface INortaroClientWrapper
    {
        Task<ApiResponse<ICollection<DeviceLicenseAssignmentDto>>> GetLicenseAssignmentsAsync(Guid licenseId);
        Task<ApiResponse<LicenseInfoDto>> ActivateLicenseAsync(ActivateClientDto activateClientDto);
        Task<ApiResponse<ICollection<ConsumptionDto>>> AddConsumptionHeartbeatAsync(FullConsumptionHeartbeatDto consumptionHeartbeat);
        /// <summary>
        /// Only this method and RollbackConsumptionHeartbeatAsync accept a CancellationToken, so
        /// the other asynchronous calls cannot be cancelled through this interface.
        /// </summary>
        Task<ApiResponse<string>> AddUsageHeartbeatByNameAsync(FullUsageHeartbeatByNameDto usageHeartbeat, System.Threading.CancellationToken token);
        Task<ApiResponse<ICollection<LicenseDto>>> GetLicensesByUserAsync(GetLicensesByUserDto userLicensesRequestData);
        Task<ApiResponse<ConsumptionDto>> RollbackConsumptionHeartbeatAsync(ConsumptionTransactionDto rollbackConsumptionHeartbeat, System.Threading.CancellationToken token);
        Task<ApiResponse<ICollection<ConsumptionBalanceDto>>> GetConsumptionBalanceAsync(Guid licenseId);
        Task<ApiResponse<LicenseInfoDto>> AddHeartbeatAsync(AddHeartbeatDto heartbeat);
        Task<ApiResponse<SessionStatusDto>> OpenSessionAsync(SessionRequestDto openSessionDto);
        Task<ApiResponse<string>> CloseSessionAsync(SessionRequestDto closeSessionDto);


        /// <summary>
        /// From here on, members are synchronous and take a file path or an already read license
        /// instead of a request DTO.
        /// </summary>
        bool IsFileSignatureValid(string path);
        LicenseInfoDto ReadLicenseFile(string path);
        bool IsReleaseCompliant(LicenseInfoDto license, string version);
        ActivationDto ReadActivationFile(string path);
        /// <summary>
        /// Takes no argument and, unlike the other synchronous members, wraps its result in
        /// ApiResponse like the online calls.
        /// </summary>
        ApiResponse<LicenseInfoDto> GetOfflineLicense();
    }
}
