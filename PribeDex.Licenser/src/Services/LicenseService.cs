/*
 * Forwards licence checks and consumption rollbacks to an INortaroService that SetNortaroService
 * supplies after construction. SetNortaroService must therefore run before either call, and a
 * later SetNortaroService replaces the service for all following calls.
 */
using System;
using System.Threading.Tasks;

using LicenseSystemLibrary.Desktop.Models;
using LicenseSystemLibrary.Desktop.Services;

namespace PribeDex.Licenser.Services
{
    public class LicenseService : ILicenseService
    {
        /// <summary>
        /// Null until the licence library is initialized with the user's settings.
        /// </summary>
        private INortaroService nortaroService;

        public void SetNortaroService(INortaroService nortaroService)
        {
            this.nortaroService = nortaroService;
        }

        public Task<LicenseCheckResultDto> CheckLicense(string userId, Entitlements entitlements)
        {
            // The service's task is returned without awaiting it, so its faults surface where the
            // caller awaits the result.
            return nortaroService.CheckLicense(userId, entitlements);
        }

        public Task<RollbackResultDto> RollbackConsumption(Guid limitationId, Guid transactionId)
        {
            return nortaroService.RollbackConsumptionHeartbeat(limitationId, transactionId);
        }
    }
}
