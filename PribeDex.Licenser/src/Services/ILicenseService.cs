using System;
using System.Threading.Tasks;

using LicenseSystemLibrary.Desktop.Models;
using LicenseSystemLibrary.Desktop.Services;

namespace PribeDex.Licenser.Services
{
    /// <summary>
    /// The licence checks, through the INortaroService that ILicenseInitializerService hands in.
    /// </summary>
    public interface ILicenseService
    {
        void SetNortaroService(INortaroService nortaroService);
        Task<LicenseCheckResultDto> CheckLicense(string userId, Entitlements entitlements);
        Task<RollbackResultDto> RollbackConsumption(Guid limitationId, Guid transactionId);
    }
}
