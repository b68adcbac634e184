/*
 * Declares license lookup and validation: picking a user's license that covers the given
 * entitlements, given either as names or as an Entitlements object; narrowing a license to the
 * requested limitations or features; and checking license files, activation files and offline
 * licenses. Each check is reported as a LicenseValidationResultDto. NortaroService calls
 * VerifyOfflineLicense with no entitlements and also, as a fallback, with the requested ones.
 */
using Nortaro.Client;
using LicenseSystemLibrary.Desktop.Models;

namespace LicenseSystemLibrary.Desktop.Services
{
    public interface ILicenseManager
    {
        Task<LicenseDto> GetLicense(string userId, ICollection<string> entitlements, bool userProvisioning);
        Task<LicenseDto> GetLicense(string userId, Entitlements entitlements, bool userProvisioning);
        List<LicenseLimitationDto> GetLicenseLimitations(LicenseDto license, ICollection<string> limitations);
        List<LicenseFeatureDto> GetLicenseFeatures(LicenseDto license, ICollection<string> limitations);
        FeatureCheckResultDto CreateErrorResult(int statusCode, string message);
        LicenseValidationResultDto ValidateLicenseFile();
        LicenseValidationResultDto ValidateActivationFile(LicenseInfoDto licenseInfo, string clientId);
        Uri BuildActivationFileRequestUrl(LicenseInfoDto licenseInfo, string clientId);
        LicenseValidationResultDto VerifyOfflineLicense(Entitlements? entitlements = null);
    }
}
