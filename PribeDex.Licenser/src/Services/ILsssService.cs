using System.Threading.Tasks;

using LicenseSystemLibrary.Desktop.Models;

namespace PribeDex.Licenser.Services
{
    /// <summary>
    /// The licence-system settings service.
    /// </summary>
    public interface ILsssService
    {
        Task<NortaroSettings> GetNortaroSettingsAsync(string accessToken);
    }
}
