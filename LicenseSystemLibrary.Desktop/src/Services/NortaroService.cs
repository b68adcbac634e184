/*
 * Turns a user's required entitlements into a single license check result by coordinating the
 * license, client, heartbeat, session and consumption managers. It also wraps the file and offline
 * validation calls, so failures come back as status-coded DTOs rather than exceptions. The steps
 * of CheckLicense run in a fixed order because each needs what an earlier one produced: the client
 * id feeds activation, and activation yields the token key that heartbeats, consumptions and the
 * session are tied to. HandleException maps failures to HTTP-style codes. When the API cannot be
 * reached, it falls back to the offline license check, using the entitlements attached to the
 * exception.
 */
using LicenseSystemLibrary.Desktop.Models;
using Nortaro.Client;
using System.Net;
using System.Net.Http;

namespace LicenseSystemLibrary.Desktop.Services
{
    public class NortaroService : INortaroService
    {
        /// <summary>
        /// The collaborators are injected once and kept for the service's lifetime; none of them is
        /// checked for null.
        /// </summary>
        private readonly ILicenseManager _licenseManager;
        private readonly IClientManager _clientManager;
        private readonly IHeartbeatManager _heartbeatManager;
        private readonly ISessionManager _sessionManager;
        private readonly IConsumptionManager _consumptionManager;

        public NortaroService(
            ILicenseManager licenseManager,
            IClientManager clientManager,
            IHeartbeatManager heartbeatManager,
            ISessionManager sessionManager,
            IConsumptionManager consumptionManager
        )
        {
            _licenseManager = licenseManager;
            _clientManager = clientManager;
            _heartbeatManager = heartbeatManager;
            _sessionManager = sessionManager;
            _consumptionManager = consumptionManager;
        }

        /// <summary>
        /// Handles a single license usage check
        /// </summary>
        /// <remarks>
        /// 1. Get a license with the required entitlements
        /// 2. Ensure client is activated
        /// 3. Add heartbeat
        /// 4. Create consumptions for limitations
        /// 5. Open session
        /// 6. Store consumptions and add usage heartbeats
        /// </remarks>
        public async Task<LicenseCheckResultDto> CheckLicense(string userId, Entitlements entitlements)
        {
            // Every return path of CheckLicense, the catch block included, hands back non-null
            // Features and Limitations lists.
            LicenseCheckResultDto licenseCheckResult = new LicenseCheckResultDto { Features = new List<FeatureResult>(), Limitations = new List<LimitationResult>() };
            try
            {
                // Null is passed, leaving the client manager to produce the id; the
                // activation-file methods below call it the same way.
                var clientId = _clientManager.EnsureClientId(null);
                // A null license becomes LicenseEntitlementsNotFoundException, which
                // HandleException maps to 404 with this message; true is passed as the
                // userProvisioning flag.
                var licenseToUse = await _licenseManager.GetLicense(userId, entitlements, true).ConfigureAwait(false) ?? throw new LicenseEntitlementsNotFoundException("User does not have a license with all the required entitlements");

                // Activation must come first, because the returned token key is what AddHeartbeat,
                // CreateConsumption, SetSession and the usage heartbeats are given.
                var tokenKey = await _clientManager.EnsureClientIsActivated(licenseToUse, clientId).ConfigureAwait(false);

                // Awaited only for its side effect; the returned LicenseInfoDto is not used.
                await _heartbeatManager.AddHeartbeat(userId, clientId, tokenKey);

                // Consumptions are created only when at least one limitation is requested.
                // Limitations must not be null: Any() would throw, and HandleException's default
                // case would report the exception as a 500.
                if (entitlements.Limitations.Any()) //if license has limitations
                {
                    // Narrows the license to the limitations named in the entitlements before
                    // consumptions are created for them.
                    var licenseLimitations = _licenseManager.GetLicenseLimitations(licenseToUse, entitlements.Limitations);
                    var limitationConsumptionsResult = await _heartbeatManager.CreateConsumption(userId, licenseLimitations, clientId, tokenKey).ConfigureAwait(false);

                    // Each returned consumption becomes a successful LimitationResult; a missing
                    // limitation id or transaction id is stored as Guid.Empty rather than null.
                    foreach (var limitationResult in limitationConsumptionsResult.LimitationConsumptions.Select(limitationConsumption =>
                        new LimitationResult()
                        {
                            LimitationId = limitationConsumption.LimitationId ?? Guid.Empty,
                            LimitationName = limitationConsumption.LimitationName,
                            CurrentUserTransactionId = limitationConsumption.CurrentUserTransactionId ?? Guid.Empty,
                            Success = true
                        }))
                        licenseCheckResult.Limitations.Add(limitationResult);
                }
                // The session is opened only after consumptions exist. If opening fails, those
                // consumptions appear in the returned DTO but are not handed to the consumption
                // manager.
                var sessionStatusDto = await _sessionManager.SetSession(licenseToUse, clientId, userId, tokenKey).ConfigureAwait(false);
                // A null status returns 500 together with the limitation results gathered so far,
                // and skips storing consumptions and sending usage heartbeats.
                if (sessionStatusDto == null)
                {
                    licenseCheckResult.StatusCode = (int)HttpStatusCode.InternalServerError; // 500
                    licenseCheckResult.Message = "Failed to open session";
                    return licenseCheckResult;
                }

                // Stored per user, so they can later be read, removed or rolled back through the
                // consumption manager by user id.
                _consumptionManager.AddConsumption(userId, licenseCheckResult.Limitations);

                //add usage heartbeat for entitlements
                foreach (var featureName in entitlements.Features.Concat(entitlements.Limitations))
                {
                    // One usage heartbeat is sent per feature name and per limitation name; Concat
                    // keeps duplicates, so a name in both lists is sent twice.
                    _heartbeatManager.AddUsageHeartbeat(featureName, clientId, userId, tokenKey);
                }

                licenseCheckResult.StatusCode = (int)HttpStatusCode.OK; // 200
                licenseCheckResult.Message = "License check successful";

                return licenseCheckResult;
            }
            catch (Exception ex)
            {
                // Attaching the entitlements lets HandleException try an offline license check for
                // connectivity failures; without them, that fallback is skipped.
                ex.Data["Entitlements"] = entitlements;
                var result = HandleException(ex);

                // Only Message and StatusCode are copied, so limitation results gathered before
                // the failure and the offline LicenseInfo are not returned. Example: an
                // HttpRequestException during AddHeartbeat with a valid offline license gives
                // StatusCode 200, "Offline license valid", and empty lists.
                return new LicenseCheckResultDto { Features = new List<FeatureResult>(), Limitations = new List<LimitationResult>(), Message = result.Message, StatusCode = result.StatusCode };
            }

        }
       
        public async Task<RollbackResultDto> RollbackConsumptionHeartbeat(Guid limitationId, Guid? transactionId)
        {
            try
            {
                // Any exception from the heartbeat manager becomes a 500 with null Consumption and
                // the exception's message; any other status comes from RollbackConsumption itself.
                return await _heartbeatManager.RollbackConsumption(limitationId, transactionId);
            }
            catch (Exception ex)
            {
                return new RollbackResultDto { Consumption = null, StatusCode = (int)HttpStatusCode.InternalServerError, Message = ex.Message };
            }
        }

        /// <summary>
        /// Like VerifyOfflineLicense below, this turns any exception into a 500
        /// LicenseValidationResultDto carrying the exception's message.
        /// </summary>
        public LicenseValidationResultDto ValidateLicenseFile()
        {
            try
            {
                return _licenseManager.ValidateLicenseFile();
            }
            catch (Exception ex)
            {
                return new LicenseValidationResultDto { StatusCode = (int)HttpStatusCode.InternalServerError, Message = ex.Message };
            }
        }
        public LicenseValidationResultDto ValidateActivationFile(LicenseInfoDto activationFilePath)
        {
            try
            {
                // The client id is resolved as in CheckLicense, so the given license info is
                // validated against this client's activation.
                var clientId = _clientManager.EnsureClientId(null);
                return _licenseManager.ValidateActivationFile(activationFilePath, clientId);
            }
            catch (Exception ex)
            {
                return new LicenseValidationResultDto { StatusCode = (int)HttpStatusCode.InternalServerError, Message = ex.Message };
            }
        }
        /// <summary>
        /// Unlike the neighbouring methods, this one has no try/catch, so an exception from either
        /// manager reaches the caller.
        /// </summary>
        public Uri GetActivationFileRequestUrl(LicenseInfoDto licenseInfo)
        {
            var clientId = _clientManager.EnsureClientId(null);
            return _licenseManager.BuildActivationFileRequestUrl(licenseInfo, clientId);
        }
        public LicenseValidationResultDto VerifyOfflineLicense()
        {
            try
            {
                // Called with no entitlements, unlike the fallback in HandleException, which
                // passes the ones CheckLicense asked for.
                return _licenseManager.VerifyOfflineLicense();
            }
            catch (Exception ex)
            {
                return new LicenseValidationResultDto { StatusCode = (int)HttpStatusCode.InternalServerError, Message = ex.Message };
            }
        }

        #region Helper
        /// <summary>
        /// Connectivity failures get an offline fallback, each listed license exception gets a
        /// fixed code, and anything else becomes 500.
        /// </summary>
        private ExceptionResultDto HandleException(Exception ex)
        {
            var result = new ExceptionResultDto();

            switch (ex)
            {
                // These four types, including subclasses such as TaskCanceledException, are
                // treated as the API being unreachable.
                case TransientApiResponseException or TimeoutException or HttpRequestException or OperationCanceledException:
                    //cannot connect to api
                    if (ex.Data.Contains("Entitlements"))
                    {
                        var entitlements = ex.Data["Entitlements"] as Entitlements;
                        if (entitlements != null)
                        {
                            // The offline check gets the same entitlements the online check asked
                            // for; if it throws, nothing here catches it, and the exception leaves
                            // CheckLicense's catch block.
                            var offlineLicenseResult = _licenseManager.VerifyOfflineLicense(entitlements);
                            // Only an exact 200 is accepted; any other offline status falls
                            // through to the 500 below.
                            if (offlineLicenseResult.StatusCode == 200)
                            {
                                result.StatusCode = 200; // OK
                                result.LicenseInfo = offlineLicenseResult.LicenseInfo;
                                result.Message = "Offline license valid";
                                return result;
                            }
                        }
                    }
                    result.StatusCode = 500;
                    result.Message = "Failed to connect to license system servers and could not verify offline license";
                    return result;

                // expected exceptions
                case LicenseEntitlementsNotFoundException:
                    result.StatusCode = 404; // Not Found
                    result.Message = ex.Message;
                    break;
                case AvailableLicenseNotFoundException:
                    result.StatusCode = 409; // Conflict
                    result.Message = ex.Message;
                    break;
                case LicensesNotFoundException:
                    result.StatusCode = 404; // Not Found
                    result.Message = ex.Message;
                    break;
                // Reported as 500, the same code as unexpected errors and unreachable servers, so
                // only the message tells these cases apart.
                case LicenseNotActiveException:
                    result.StatusCode = 500; // Internal Server Error
                    result.Message = ex.Message;
                    break;
                case AllowedSessionsReachedException:
                    result.StatusCode = 403; // Forbidden
                    result.Message = ex.Message;
                    break;
                case ConsumptionHeartbeatException:
                    result.StatusCode = 409; // Conflict
                    result.Message = ex.Message;
                    break;
                case SessionNotOpenedException:
                    result.StatusCode = 403; // Forbidden
                    result.Message = ex.Message;
                    break;
                case InvalidSoftwareVersionException:
                    result.StatusCode = 409; // Conflict
                    result.Message = ex.Message;
                    break;
                default:
                    // Unlisted exception types, including ArgumentNullException from missing
                    // entitlement lists, end up here.
                    result.StatusCode = 500;
                    result.Message = ex.Message ?? "An unexpected error occurred.";
                    break;
            }

            return result;
        }
        #endregion
    }
}
