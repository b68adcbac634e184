/*
 * Exposes the provisioning calls of the proxy for the ISV id fixed at construction. Each operation
 * comes as a pair. The overload without a token passes CancellationToken.None to its twin, which
 * calls the matching proxy method with the stored ISV id through ExecuteFunction. Server errors
 * and failures without an answer therefore come back inside the ApiResponse instead of being
 * thrown.
 */
using Nortaro.Client.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Nortaro.Client.Implementation
{
    /// <summary>
    /// Client for the licensing of a client of the ISV given at construction. The proxy keeps the
    /// license info and session it gets here for offline use (see ApiProxiesV2.ProcessResponseAsync).
    /// </summary>
    internal class NortaroProvisioningClientV2 : NortaroControllerClientBase, INortaroProvisioningClientV2
    {
        /// <summary>
        /// Both arguments go unchanged to the base, which keeps them for every call made by this
        /// instance.
        /// </summary>
        public NortaroProvisioningClientV2(Guid isvId, IApiProxiesV2 nortaroApiProxy) : base(isvId, nortaroApiProxy) { }

        public Task<ApiResponse<LicenseInfoDto>> ActivateLicenseAsync(ActivateClientDto activateClient)
            => ActivateLicenseAsync(activateClient, CancellationToken.None);

        /// <summary>
        /// On success the result is the LicenseInfoDto. After an ApiException, Result stays at its
        /// default and StatusCode carries the server's code.
        /// </summary>
        public async Task<ApiResponse<LicenseInfoDto>> ActivateLicenseAsync(ActivateClientDto activateClient, CancellationToken cancellationToken)
            => await ExecuteFunction<LicenseInfoDto, BaseErrorResponse>(() => _nortaroApiProxy.ActivateLicenseAsync(_isvId, activateClient, cancellationToken));

        public Task<ApiResponse<LicenseInfoDto>> AddHeartbeatAsync(AddHeartbeatDto heartbeat)
            => AddHeartbeatAsync(heartbeat, CancellationToken.None);

        public async Task<ApiResponse<LicenseInfoDto>> AddHeartbeatAsync(AddHeartbeatDto heartbeat, CancellationToken cancellationToken)
            => await ExecuteFunction<LicenseInfoDto, BaseErrorResponse>(() => _nortaroApiProxy.AddHeartbeatAsync(_isvId, heartbeat, cancellationToken));

        public Task<ApiResponse<ICollection<LicenseDto>>> GetLicensesByUserAsync(GetLicensesByUserDto licensesByUser)
            => GetLicensesByUserAsync(licensesByUser, CancellationToken.None);

        /// <summary>
        /// Unlike its neighbours, this call names LicensesByUserErrors as its error type. Error is
        /// still filled only from a CommonErrorResponse body.
        /// </summary>
        public async Task<ApiResponse<ICollection<LicenseDto>>> GetLicensesByUserAsync(GetLicensesByUserDto licensesByUser, CancellationToken cancellationToken)
            => await ExecuteFunction<ICollection<LicenseDto>, LicensesByUserErrors>(() => _nortaroApiProxy.GetLicensesByUserAsync(_isvId, licensesByUser, cancellationToken));

        public Task<ApiResponse<SessionStatusDto>> OpenSessionAsync(SessionRequestDto sessionRequest)
            => OpenSessionAsync(sessionRequest, CancellationToken.None);

        public async Task<ApiResponse<SessionStatusDto>> OpenSessionAsync(SessionRequestDto sessionRequest, CancellationToken cancellationToken)
            => await ExecuteFunction<SessionStatusDto, BaseErrorResponse>(() => _nortaroApiProxy.OpenSessionAsync(_isvId, sessionRequest, cancellationToken));

        public Task<ApiResponse<string>> CloseSessionAsync(SessionRequestDto sessionRequest)
            => CloseSessionAsync(sessionRequest, CancellationToken.None);

        /// <summary>
        /// The server's answer is handed back as a string result, not as a DTO.
        /// </summary>
        public async Task<ApiResponse<string>> CloseSessionAsync(SessionRequestDto sessionRequest, CancellationToken cancellationToken)
            => await ExecuteFunction<string, BaseErrorResponse>(() => _nortaroApiProxy.CloseSessionAsync(_isvId, sessionRequest, cancellationToken));
    }
}
