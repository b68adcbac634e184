using LicenseSystemLibrary.Desktop.Models;
using Nortaro.Client;
using Nortaro.Client.Xml;
using System;
using System.Threading.Tasks;

namespace LicenseSystemLibrary.Desktop.Services
{
    /// <summary>
    /// Service-level licensing operations built on the wrapper, returning result objects instead of
    /// raw API responses.
    /// </summary>
    public interface INortaroService
    {
        /// <summary>
        /// Change Limitation consumption balance
        /// Only supported for non floating licences
        /// </summary>
        /// <param name="transactionId">transactionId can be used to change the balance back</param>
        Task<RollbackResultDto> RollbackConsumptionHeartbeat(Guid limitationId, Guid? transactionId);

        /// <summary>
        /// Entitlements passed here decide what the check covers for the given user.
        /// </summary>
        Task<LicenseCheckResultDto> CheckLicense(string userId, Entitlements entitlements);

        /// <summary>
        /// read license file from defined path and validates it
        /// </summary>
        LicenseValidationResultDto ValidateLicenseFile();

        /// <summary>
        /// validate content (signature, signed data and assiged license)
        /// </summary>
        LicenseValidationResultDto ValidateActivationFile(LicenseInfoDto activationFilePath);

        /// <summary>
        /// packs request and returns an url
        /// </summary>
        /// <param name="licenseInfo"></param>
        /// <returns>can be navigated by paseXml()</returns>
        Uri GetActivationFileRequestUrl(LicenseInfoDto licenseInfo);

        /// <summary>
        /// reads activation file and validates based on file only!
        /// Hint: to valide also based on the license file, use ValidateActivationFile()
        /// </summary>
        LicenseValidationResultDto VerifyOfflineLicense();
    }
}
