/*
 * Decides which of a user's licenses may be used, and checks licenses kept on the local machine.
 * Online checks go through the injected client. GetLicenses fetches the user's active licenses for
 * the product, the entitlement filters narrow them, and GetFirstAvailableLicense keeps the first
 * one that has free seats and fits the running version. Offline checks read a signed license file
 * and then an activation file from the app data folder, or an offline license from the client, and
 * report problems as status codes in LicenseValidationResultDto instead of throwing.
 * ValidateActivationFile takes the license info that ValidateLicenseFile produced.
 */
using Autofac;
using LicenseSystemLibrary.Desktop.Models;
using Nortaro.Client;
using Nortaro.Client.Xml;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace LicenseSystemLibrary.Desktop.Services
{
    public class LicenseManager : ILicenseManager
    {
        private readonly INortaroClientWrapper _nortaroClient;
        private readonly Guid _productId;
        private readonly string _appDataFolder;
        private readonly string _licenseFileName;
        private readonly string _activationFileName;
        private readonly Guid _isvId;
        private readonly string _apiBaseUrl;

        /// <summary>
        /// Missing file settings fall back to fixed file names and an empty folder, so both files
        /// are then looked up relative to the working directory.
        /// </summary>
        public LicenseManager(INortaroClientWrapper nortaroClient, NortaroSettings settings)
        {
            _nortaroClient = nortaroClient;
            _productId = settings.ProductId;
            _apiBaseUrl = settings.ApiBaseUrl;
            _isvId = settings.IsvId;
            _appDataFolder = settings.AppDataFolder ?? "";
            _licenseFileName = settings.LicenseFileName ?? "LicenseFile.xml";
            _activationFileName = settings.ActivationFileName ?? "ActivationFile.xml";
        }

        /// <summary>
        /// Gets a license.
        /// </summary>
        /// <returns>A license</returns>
        public async Task<LicenseDto> GetLicense(string userId, ICollection<string> entitlements, bool userProvisioning)
        {
            // Provisioning requests match the names against license limitations and check seats.
            // Other requests match them against active features only.
            if (userProvisioning)
                return await GetUserProvisioningLicense(userId, entitlements); 

            return await GetFeatureLicense(userId, entitlements);
        }

        /// <summary>
        /// Gets a license.
        /// </summary>
        /// <returns>A license</returns>
        public async Task<LicenseDto> GetLicense(string userId, Entitlements entitlements, bool userProvisioning)
        {
            // Get all user licenses
            var userLicenses = (await GetLicenses(userId, _productId).ConfigureAwait(false)).Where(l =>
                    LicenseHasFeatures(l, entitlements.Features) && LicenseHasLimitations(l, entitlements.Limitations))
                .ToList();
            // If no licenses with all the required entitlements are found
            if (userLicenses.Count == 0)
                throw new LicenseEntitlementsNotFoundException("User does not have a license with all the required entitlements");

            // Seats are checked only for the limitation names. Features must be present but are
            // not counted.
            return await GetFirstAvailableLicense(userId, userLicenses, entitlements.Limitations).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets a user provisioning license.
        /// </summary>
        /// <returns>A user provisioning license</returns>        
        public async Task<LicenseDto> GetUserProvisioningLicense(string userId, ICollection<string> entitlements)
        {
            // Get all the user's licenses
            var licenses = await GetLicenses(userId, _productId).ConfigureAwait(false);
            // A license passes only if it has every named limitation, and an empty collection lets
            // every license pass.
            var userLicenseFeatures = licenses.Where(l => LicenseHasLimitations(l, entitlements)).ToList();
            // If no license with the required entitlements is found
            if (userLicenseFeatures.Count == 0)
                throw new LicenseEntitlementsNotFoundException("User does not have a license with all the required entitlements");

            return await GetFirstAvailableLicense(userId, licenses, entitlements).ConfigureAwait(false);
        }

        /// <summary>
        /// Gets a feature license.
        /// </summary>
        /// <returns>A feature license</returns> 
        public async Task<LicenseDto> GetFeatureLicense(string userId, ICollection<string> entitlements)
        {
            // No seat or version check is made here, so the result is simply the first license, in
            // server order, that has all the features.
            var userLicenses = await GetLicenses(userId, _productId).ConfigureAwait(false);
            // Filter all the user's license to find feature licenses with required entitlements
            var userLicenseFeatures = userLicenses.Where(l => LicenseHasFeatures(l, entitlements)).ToList();
            // Take the first license with the required entitlements, or throw if none is found
            return userLicenseFeatures.FirstOrDefault() ??
                throw new LicenseEntitlementsNotFoundException("No license found with all the required features.");
        }

        /// <summary>
        /// Only active licenses for the given product are requested. The method never returns an
        /// empty collection: it either returns licenses or throws LicensesNotFoundException.
        /// </summary>
        public async Task<ICollection<LicenseDto>> GetLicenses(string userId, Guid productId)
        {
            var getLicensesByUserDto = new GetLicensesByUserDto
            {
                Product_id = productId,
                User_id = userId,
                Active_licenses_only = true
            };

            // The 409 check comes first so that its server message is kept, while 404, a null
            // result and an empty list all share one generic message.
            var result = await _nortaroClient.GetLicensesByUserAsync(getLicensesByUserDto).ConfigureAwait(false);

            // Handle the conflict case (409)
            if (result.StatusCode == 409)
                throw new LicensesNotFoundException(result.Error?.Message ?? "Conflict occurred while retrieving licenses for the user.");

            // Handle other cases

            if (result.Result == null || result.StatusCode == 404 || result.Result.Count == 0)
                throw new LicensesNotFoundException("No licenses found."); // throw an exception

            return result.Result;
        }
        /// <summary>
        /// One seat check runs for each license, and they all run concurrently. Task.WhenAll keeps
        /// the input order, so the license returned is the first qualifying one in the order passed
        /// in. If any seat check throws, the whole call throws.
        /// </summary>
        public async Task<LicenseDto> GetFirstAvailableLicense(string userId, ICollection<LicenseDto> userLicenses, ICollection<string> features)
        {
            var checkedLicenses = await Task.WhenAll(
                    userLicenses.Select(async l => new
                    {
                        License = l,
                        AreSeatsAvailable = await AreSeatsAvailable(l, GetLicenseLimitations(l, features), userId).ConfigureAwait(false),
                        IsVersionCompliant = CheckVersionCompliance(l)
                    })
                ).ConfigureAwait(false);
            // First available license
            var result = checkedLicenses.FirstOrDefault(x => x.AreSeatsAvailable && x.IsVersionCompliant)?.License;
            return result ?? throw new AvailableLicenseNotFoundException("No available licenses found.");
        }
        /// <summary>
        /// An empty release passes every version. Otherwise it must be an integer, since int.Parse
        /// throws on other text. Example: entry assembly 3.2 with release "4" gives 3 &lt;= 4, so
        /// it passes. Release "2" fails. Without an entry assembly the major version counts as 0.
        /// </summary>
        private static bool CheckVersionCompliance(LicenseDto l)
        {
            if (string.IsNullOrEmpty(l.Prioritized_software_release))
                return true;

            var majorVersion = Assembly.GetEntryAssembly()?.GetName().Version?.Major ?? 0; // get the major version from the main assembly
            var license_version = int.Parse(l.Prioritized_software_release);
            return majorVersion <= license_version;
        }
        // This will be used for consumption based features
        public List<LicenseLimitationDto> GetFeaturesConsumedByUser(LicenseDto licenseToCheck, ICollection<LicenseLimitationDto> licenseFeatures)
        {
            // The entries from GetLicenseLimitations are the same objects as those in this
            // license's list, so Contains finds them. An entry counts as consumed by the user when
            // it has a current user transaction id.
            return licenseToCheck.License_limitations!
                .Where(l => l.Current_user_transaction_id != null) // Filter features consumed by user
                .Where(licenseFeatures.Contains) // Then contain in the license features
                .ToList();
        }

        /// <summary>
        /// Over-usage licenses skip the balance request entirely. Any other license costs one
        /// balance call, and a non-200 answer throws.
        /// </summary>
        public async Task<bool> AreSeatsAvailable(LicenseDto licenseToCheck, ICollection<LicenseLimitationDto> licenseLimitations, string userId)
        {
            // If the license is an over-usage license, then it automatically has seats available
            if (licenseToCheck.Template.Name == "Over-usage")
                return true;

            Guid licenseId = licenseToCheck.Id;
            var consumptionBalanceResult = await _nortaroClient.GetConsumptionBalanceAsync(licenseId).ConfigureAwait(false);

            if (consumptionBalanceResult.StatusCode != 200)
                throw new Exception("Could not check the license's consumption balance");

            // Balance rows whose limitation is not being checked are ignored. If no rows match,
            // All returns true.
            var licenseFeatureGuids = licenseLimitations.Select(lf => lf.Limitation_id).ToList();
            // Example: limitations A and B are checked, A has 0 remaining and B has 3. The result
            // is true only if the user already holds A. Otherwise A blocks the license.
            var userConsumedFeatures = GetFeaturesConsumedByUser(licenseToCheck, licenseLimitations).Select(lf => lf.Limitation_id);

            // Ensure atleast one seat is available for the license's feature limitation types. This is defined as the limitations available minus the amount consumed leftover greater than 0
            return consumptionBalanceResult.Result
                .Where(consumption => licenseFeatureGuids.Contains(consumption.Limitation_id)) // Find the license limitation that is being checked for
                .All(consumption => userConsumedFeatures.Contains(consumption.Limitation_id) || consumption.Remaining > 0); // True if the user already consumes the limitation or seats remain
        }

        public bool LicenseHasFeatures(LicenseDto license, ICollection<string> features)
        {
            // A feature counts only if it is active. An empty features collection returns true.
            return features.All(f => license.License_features.Any(ll => ll.Feature_name == f && ll.Is_active));
        }

        public bool LicenseHasLimitations(LicenseDto license, ICollection<string> limitations)
        {
            // Only the limitation name is checked, not its value or state.
            return limitations.All(f => license.License_limitations.Any(ll => ll.Limitation_name == f));
        }

        public List<LicenseLimitationDto> GetLicenseLimitations(LicenseDto license, ICollection<string> limitations)
        {
            // Pool licenses also need a Concurrent_Users seat. The name is added to the caller's
            // collection itself, so the caller sees the change afterwards.
            if (license?.License_type?.Name == "Pool")
            {
                limitations.Add("Concurrent_Users");
            }
            // A null license or limitation list gives an empty list. With an empty list,
            // AreSeatsAvailable finds no matching balances and reports seats as available.
            return license?.License_limitations?.Where(ll => limitations.Contains(ll.Limitation_name))
                ?.ToList() ?? new List<LicenseLimitationDto>();
        }

        public List<LicenseFeatureDto> GetLicenseFeatures(LicenseDto license, ICollection<string> limitations)
        {
            // Entries are matched by feature name only, with no check on Is_active.
            return license?.License_features?.Where(ll => limitations.Contains(ll.Feature_name)).ToList()
                ?? new List<LicenseFeatureDto>();
        }

        /// <summary>
        /// Always marks the features as absent and keeps the status and message given by the
        /// caller.
        /// </summary>
        public FeatureCheckResultDto CreateErrorResult(int statusCode, string message)
        {
            return new FeatureCheckResultDto
            {
                FeaturesExist = false,
                StatusCode = statusCode,
                Message = message
            };
        }

        /// <summary>
        /// The checks run in a fixed order: existence (404), signature (400), product (400), expiry
        /// (400). The file is read only after its signature passes.
        /// </summary>
        public LicenseValidationResultDto ValidateLicenseFile()
        {
            var result = new LicenseValidationResultDto
            {
                StatusCode = 200,
                Message = "Valid license file"
            };
            var licenseFilePath = Path.Combine(_appDataFolder, _licenseFileName);

            if (!File.Exists(licenseFilePath))
            {
                result.StatusCode = 404;
                result.Message = "License file not found";
                return result;
            }

            if (!_nortaroClient.IsFileSignatureValid(licenseFilePath))
            {
                result.StatusCode = 400;
                result.Message = "License file invalid: signature check failed!";
                return result;
            }

            var licenseInfo = _nortaroClient.ReadLicenseFile(licenseFilePath);
            // LicenseInfo is set before the product and expiry checks, so it is returned even when
            // those checks fail.
            result.LicenseInfo = licenseInfo;

            if (licenseInfo.Product_id != _productId)
            {
                result.StatusCode = 400;
                result.Message = "License file invalid: product ID mismatch!";
                return result;
            }

            // A license with no expiration date is treated as expired.
            if (!licenseInfo.Expiration_date_utc.HasValue || licenseInfo.Expiration_date_utc.Value < DateTime.UtcNow)
            {
                result.StatusCode = 400;
                result.Message = "License file invalid: license is expired!";
            }

            return result;
        }

        /// <summary>
        /// Expects the licenseInfo from a successful ValidateLicenseFile call. The activation must
        /// carry the same license key and the given client id.
        /// </summary>
        public LicenseValidationResultDto ValidateActivationFile(LicenseInfoDto licenseInfo, string clientId)
        {
            var activationFilePath = Path.Combine(_appDataFolder, _activationFileName);
            var result = new LicenseValidationResultDto
            {
                StatusCode = 200,
                Message = "Valid activation file"
            };

            if (!File.Exists(activationFilePath))
            {
                result.StatusCode = 404;
                result.Message = "Activation file not found";
                return result;
            }

            if (!_nortaroClient.IsFileSignatureValid(activationFilePath))
            {
                result.StatusCode = 400;
                result.Message = "Activation file invalid: signature check failed!";
                return result;
            }

            var activationInfo = _nortaroClient.ReadActivationFile(activationFilePath);

            if (activationInfo.License_key != licenseInfo.License_key)
            {
                result.StatusCode = 400;
                result.Message = "Activation file invalid: license key does not match license file!";
                return result;
            }

            if (activationInfo.Client_id != clientId)
            {
                result.StatusCode = 400;
                result.Message = "Activation file invalid: client id mismatch!";
                return result;
            }

            return result;
        }

        public Uri BuildActivationFileRequestUrl(LicenseInfoDto licenseInfo, string clientId)
        {
            var sb = new StringBuilder();
            // Trimming one trailing slash from the base URL keeps the path from getting a double
            // slash. Each query value is escaped, and a null licenseInfo sends an empty
            // license_key.
            sb.Append(_apiBaseUrl.TrimEnd('/')).Append($"/api/v2/isv/{_isvId}/provisioning/activations/offline?")
              .Append("product_id=" + Uri.EscapeDataString(_productId.ToString()) + "&")
              .Append("license_key=" + Uri.EscapeDataString(licenseInfo?.License_key ?? string.Empty) + "&")
              .Append("file_name=" + Uri.EscapeDataString("LicenseActivation") + "&")
              .Append("client_id=" + Uri.EscapeDataString(clientId));

            return new Uri(sb.ToString());
        }

        /// <summary>
        /// Without entitlements, only the product, expiry and freeride period are checked.
        /// </summary>
        public LicenseValidationResultDto VerifyOfflineLicense(Entitlements? entitlements = null)
        {
            var result = new LicenseValidationResultDto
            {
                StatusCode = 200,
                Message = "Valid offline license"
            };

            // Get the offline license
            var offlineLicenseResult = _nortaroClient.GetOfflineLicense();

            // Check if the request was successful
            if (offlineLicenseResult.StatusCode != 200 || offlineLicenseResult.Result == null)
            {
                // The client's own status code and error message are passed through unchanged.
                result.StatusCode = offlineLicenseResult.StatusCode;
                result.Message = offlineLicenseResult.Error?.Message ?? "Failed to retrieve offline license";
                return result;
            }

            var licenseInfo = offlineLicenseResult.Result;

            // Check if the license is for the right product
            if (licenseInfo.Product_id != _productId)
            {
                result.StatusCode = 400;
                result.Message = "Offline license invalid: product ID mismatch!";
                return result;
            }

            // Check if the license is expired
            if (!licenseInfo.Expiration_date_utc.HasValue || licenseInfo.Expiration_date_utc.Value < DateTime.UtcNow)
            {
                result.StatusCode = 400;
                result.Message = "Offline license invalid: license is expired!";
                return result;
            }

            // Check if freeride period has been exceeded
            if (licenseInfo.Created_date_utc.HasValue)
            {
                // Example: a license created 10.5 days ago with Freeride 10 has exceeded the
                // period. A missing creation date or missing Freeride skips this check.
                var timUsed = DateTime.UtcNow - licenseInfo.Created_date_utc.Value;
                if (licenseInfo.Freeride.HasValue && timUsed.TotalDays > licenseInfo.Freeride.Value)
                {
                    result.StatusCode = 400;
                    result.Message = "Offline license invalid: freeride period has been exceeded!";
                    return result;
                }
            }

            // Check if entitlements are met
            if (entitlements != null)
            {
                // Check features
                foreach (var feature in entitlements.Features)
                {
                    if (licenseInfo.Features?.Any(f => f.Name == feature && f.Is_active) != true)
                    {
                        result.StatusCode = 400;
                        result.Message = $"Offline license invalid: feature '{feature}' not found or inactive!";
                        return result;
                    }
                }

                // Check limitations
                foreach (var limitation in entitlements.Limitations)
                {
                    // A limitation must be present with a value above zero. A named limitation
                    // with value 0 fails.
                    if (licenseInfo.Limitations?.Any(l => l.Name == limitation && l.Value > 0) != true)
                    {
                        result.StatusCode = 400;
                        result.Message = $"Offline license invalid: limitation '{limitation}' not found!";
                        return result;
                    }
                }
            }

            // Unlike ValidateLicenseFile, LicenseInfo is set only when every check has passed.
            result.LicenseInfo = licenseInfo;
            return result;
        }
    }

    /// <summary>
    /// Carries an HTTP-style status, where 200 means valid, 404 means a missing file and 400 means
    /// an invalid file. It also carries a message and, when it was read, the license info.
    /// </summary>
    public class LicenseValidationResultDto
    {
        public string Message { get; set; } = "";
        public int StatusCode { get; set; }
        public LicenseInfoDto? LicenseInfo { get; set; }
    }    
}
