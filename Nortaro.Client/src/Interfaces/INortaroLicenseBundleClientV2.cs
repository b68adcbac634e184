/*
 * Declares list, create, update, read and delete calls for license bundles, each an async pair
 * whose second overload adds a CancellationToken.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

namespace Nortaro.Client.Interfaces
{
    /// <summary>
    /// License bundles of the ISV.
    /// </summary>
    public interface INortaroLicenseBundleClientV2
    {
        /// <summary>
        /// customer_id is nullable, so the list can be asked for without naming a customer.
        /// </summary>
        Task<ApiResponse<ICollection<LicenseBundleDto>>> GetLicenseBundlesAsync(Guid? customer_id);
        Task<ApiResponse<ICollection<LicenseBundleDto>>> GetLicenseBundlesAsync(Guid? customer_id, CancellationToken cancellationToken);
        /// <summary>
        /// Add and update both take and return a whole LicenseBundleDto.
        /// </summary>
        Task<ApiResponse<LicenseBundleDto>> AddLicenseBundleAsync(LicenseBundleDto licenseBundle);
        Task<ApiResponse<LicenseBundleDto>> AddLicenseBundleAsync(LicenseBundleDto licenseBundle, CancellationToken cancellationToken);
        Task<ApiResponse<LicenseBundleDto>> UpdateLicenseBundleAsync(LicenseBundleDto licenseBundle);
        Task<ApiResponse<LicenseBundleDto>> UpdateLicenseBundleAsync(LicenseBundleDto licenseBundle, CancellationToken cancellationToken);
        Task<ApiResponse<LicenseBundleDto>> GetLicenseBundleAsync(Guid license_bundle_id);
        Task<ApiResponse<LicenseBundleDto>> GetLicenseBundleAsync(Guid license_bundle_id, CancellationToken cancellationToken);
        /// <summary>
        /// Delete also answers with a LicenseBundleDto, not just a status.
        /// </summary>
        Task<ApiResponse<LicenseBundleDto>> DeleteLicenseBundleAsync(Guid license_bundle_id);
        Task<ApiResponse<LicenseBundleDto>> DeleteLicenseBundleAsync(Guid license_bundle_id, CancellationToken cancellationToken);
    }
}
