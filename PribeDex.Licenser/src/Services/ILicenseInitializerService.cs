/*
 * Initializes licensing from NortaroSettings and exposes whether that initialization has happened.
 */
using System.Threading.Tasks;

using LicenseSystemLibrary.Desktop.Models;

namespace PribeDex.Licenser.Services
{
    public interface ILicenseInitializerService
    {
        bool IsLicenseServiceInitialized { get; }
        Task InitializeAsync(NortaroSettings licenseSettings);
    }
}
