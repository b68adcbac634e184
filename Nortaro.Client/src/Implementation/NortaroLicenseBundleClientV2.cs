/*
 * Offers list, create, update, fetch and delete operations for license bundles against the V2 API
 * proxy, passing _isvId as the first proxy argument each time. Every operation has a token-free
 * overload that delegates with CancellationToken.None. The other overload hands ExecuteFunction a
 * lambda that calls the matching proxy method with the captured arguments and token. Unlike the
 * data-gathering client, all five operations use BaseErrorResponse as the error type, and none has
 * an offline-safe path. The class is public, so callers can construct it directly with an ISV id
 * and an IApiProxiesV2.
 */
using Nortaro.Client.Interfaces;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Nortaro.Client.Implementation
{
    /// <summary>
    /// Client for license bundles
    /// </summary>
    public class NortaroLicenseBundleClientV2 : NortaroControllerClientBase, INortaroLicenseBundleClientV2
    {
        /// <summary>
        /// Constructor of the class with all the necessary parameters
        /// </summary>
        /// <param name="isvId"></param>
        /// <param name="nortaroApiProxy"></param>
        public NortaroLicenseBundleClientV2(Guid isvId, IApiProxiesV2 nortaroApiProxy) : base(isvId, nortaroApiProxy)
        {
        }

        ///<inheritdoc cref="INortaroLicenseBundleClientV2.GetLicenseBundlesAsync(Guid?)"/>
        public Task<ApiResponse<ICollection<LicenseBundleDto>>> GetLicenseBundlesAsync(Guid? customer_id)
        {
            // customer_id is nullable and is passed on unchanged, null included. This method
            // applies no filtering of its own.
            return GetLicenseBundlesAsync(customer_id, CancellationToken.None);
        }

        ///<inheritdoc cref="INortaroLicenseBundleClientV2.GetLicenseBundlesAsync(Guid?, CancellationToken)"/>
        public async Task<ApiResponse<ICollection<LicenseBundleDto>>> GetLicenseBundlesAsync(Guid? customer_id, CancellationToken cancellationToken)
        {
            // The response carries a collection of LicenseBundleDto. This class does no paging,
            // sorting or filtering of it.
            return await ExecuteFunction<ICollection<LicenseBundleDto>, BaseErrorResponse>(() =>
            {
                return _nortaroApiProxy.GetLicenseBundlesAsync(_isvId, customer_id, cancellationToken);
            });
        }

        ///<inheritdoc cref="INortaroLicenseBundleClientV2.AddLicenseBundleAsync(LicenseBundleDto)"/>
        public Task<ApiResponse<LicenseBundleDto>> AddLicenseBundleAsync(LicenseBundleDto licenseBundle)
        {
            // The token-free overloads below all follow this pattern, so none of them can be
            // cancelled by the caller.
            return AddLicenseBundleAsync(licenseBundle, CancellationToken.None);
        }

        ///<inheritdoc cref="INortaroLicenseBundleClientV2.AddLicenseBundleAsync(LicenseBundleDto, CancellationToken)"/>
        public async Task<ApiResponse<LicenseBundleDto>> AddLicenseBundleAsync(LicenseBundleDto licenseBundle, CancellationToken cancellationToken)
        {
            // Add and update both send the whole LicenseBundleDto and get one back in the
            // response. They differ only in which proxy method the lambda calls.
            return await ExecuteFunction<LicenseBundleDto, BaseErrorResponse>(() =>
            {
                return _nortaroApiProxy.AddLicenseBundleAsync(_isvId, licenseBundle, cancellationToken);
            });
        }

        ///<inheritdoc cref="INortaroLicenseBundleClientV2.UpdateLicenseBundleAsync(LicenseBundleDto)"/>
        public Task<ApiResponse<LicenseBundleDto>> UpdateLicenseBundleAsync(LicenseBundleDto licenseBundle)
        {
            return UpdateLicenseBundleAsync(licenseBundle, CancellationToken.None);
        }

        ///<inheritdoc cref="INortaroLicenseBundleClientV2.UpdateLicenseBundleAsync(LicenseBundleDto, CancellationToken)"/>
        public async Task<ApiResponse<LicenseBundleDto>> UpdateLicenseBundleAsync(LicenseBundleDto licenseBundle, CancellationToken cancellationToken)
        {
            return await ExecuteFunction<LicenseBundleDto, BaseErrorResponse>(() =>
            {
                // The lambda captures licenseBundle, so any change the caller makes to it before
                // the executor runs the lambda is what gets sent.
                return _nortaroApiProxy.UpdateLicenseBundleAsync(_isvId, licenseBundle, cancellationToken);
            });
        }

        ///<inheritdoc cref="INortaroLicenseBundleClientV2.GetLicenseBundleAsync(Guid)"/>
        public Task<ApiResponse<LicenseBundleDto>> GetLicenseBundleAsync(Guid license_bundle_id)
        {
            return GetLicenseBundleAsync(license_bundle_id, CancellationToken.None);
        }

        ///<inheritdoc cref="INortaroLicenseBundleClientV2.GetLicenseBundleAsync(Guid, CancellationToken)"/>
        public async Task<ApiResponse<LicenseBundleDto>> GetLicenseBundleAsync(Guid license_bundle_id, CancellationToken cancellationToken)
        {
            // The lookup is by a non-nullable Guid, so a bundle id must always be supplied.
            return await ExecuteFunction<LicenseBundleDto, BaseErrorResponse>(() =>
            {
                return _nortaroApiProxy.GetLicenseBundleAsync(_isvId, license_bundle_id, cancellationToken);
            });
        }

        ///<inheritdoc cref="INortaroLicenseBundleClientV2.DeleteLicenseBundleAsync(Guid)"/>
        public Task<ApiResponse<LicenseBundleDto>> DeleteLicenseBundleAsync(Guid license_bundle_id)
        {
            return DeleteLicenseBundleAsync(license_bundle_id, CancellationToken.None);
        }

        ///<inheritdoc cref="INortaroLicenseBundleClientV2.DeleteLicenseBundleAsync(Guid, CancellationToken)"/>
        public async Task<ApiResponse<LicenseBundleDto>> DeleteLicenseBundleAsync(Guid license_bundle_id, CancellationToken cancellationToken)
        {
            // Delete is typed to return a LicenseBundleDto in its ApiResponse, like get, add and
            // update.
            return await ExecuteFunction<LicenseBundleDto, BaseErrorResponse>(() =>
            {
                return _nortaroApiProxy.DeleteLicenseBundleAsync(_isvId, license_bundle_id, cancellationToken);
            });
        }
    }

}
