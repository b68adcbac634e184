/*
 * Declares the licenser's sign-in, per-fd-id check, release and sign-out steps.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;

using LicenseSystemLibrary.Desktop.Models;

namespace PribeDex.Licenser.Services
{
    /// <summary>
    /// The licenser's own licence manager (not the licence library's).
    /// </summary>
    public interface ILicenseManager
    {
        Task<bool> LoginAsync(CancellationToken cancellationToken);
        /// <summary>
        /// Takes an fd id with feature and limitation names and answers with a
        /// LicenseCheckResultDto.
        /// </summary>
        Task<LicenseCheckResultDto> CheckLicenseAsync(string fdId, ICollection<string> features, ICollection<string> limitations, CancellationToken cancellationToken);
        /// <summary>
        /// In LicenseManager, the int counts the consumptions removed for the fd id and rolled
        /// back.
        /// </summary>
        Task<int> ReleaseAsync(string fdId);
        Task LogoutAsync();
    }
}
