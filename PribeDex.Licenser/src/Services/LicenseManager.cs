using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Threading;
using System.Threading.Tasks;

using LicenseSystemLibrary.Desktop.Models;

using PribeDex.Licenser.Models;

using LimitationConsumption = PribeDex.Licenser.Models.LimitationConsumption;

namespace PribeDex.Licenser.Services
{
    /// <summary>
    /// Orders the licenser's work: sign-in, the user's licence settings, the licence library's
    /// start, then the checks and releases of fd ids with IAuth's bookkeeping.
    /// </summary>
    public class LicenseManager : ILicenseManager
    {
        /// <summary>
        /// Minutes during which limitations that the user's licences were found to lack are
        /// refused without asking the licence server again.
        /// </summary>
        public const int MissingLimitationsCooldownMinutes = 5;

        private readonly IAuth auth;
        private readonly IAuthorizationClientService authorizationClientService;
        private readonly ILsssService lsssService;
        private readonly ILicenseInitializerService licenseInitializerService;
        private readonly ILicenseService licenseService;

        public LicenseManager(IAuth auth, IAuthorizationClientService authorizationClientService, ILsssService lsssService,
            ILicenseInitializerService licenseInitializerService, ILicenseService licenseService)
        {
            this.auth = auth;
            this.authorizationClientService = authorizationClientService;
            this.lsssService = lsssService;
            this.licenseInitializerService = licenseInitializerService;
            this.licenseService = licenseService;
        }

        /// <summary>
        /// Signs in, silently with the kept refresh token first, then interactively; then fetches
        /// the user's licence settings and initializes the licence library with them.
        /// </summary>
        /// <returns>Whether a user is signed in</returns>
        public async Task<bool> LoginAsync(CancellationToken cancellationToken)
        {
            if (auth.IsLoggedIn)
            {
                return true;
            }

            CommonLoginResult loginResult = await authorizationClientService.SilentLoginAsync()
                ?? await authorizationClientService.LoginAsync(cancellationToken);
            if (loginResult == null)
            {
                return false;
            }

            NortaroSettings licenseSettings = await lsssService.GetNortaroSettingsAsync(loginResult.AccessToken);
            await licenseInitializerService.InitializeAsync(licenseSettings);
            auth.SetUserId(loginResult.UserId);

            return true;
        }

        /// <summary>
        /// Checks the features and limitations for the fd id. Limitations recently found missing
        /// are refused at once; limitations already consumed for another fd id are shared with
        /// this one instead of being consumed again.
        /// </summary>
        public async Task<LicenseCheckResultDto> CheckLicenseAsync(string fdId, ICollection<string> features, ICollection<string> limitations, CancellationToken cancellationToken)
        {
            if (!await LoginAsync(cancellationToken))
            {
                return Refusal(HttpStatusCode.Unauthorized, "No user is signed in");
            }

            if (auth.HasMissingLimitations(limitations, MissingLimitationsCooldownMinutes))
            {
                return Refusal(HttpStatusCode.NotFound, $"The user's licences lacked a limitation within the last {MissingLimitationsCooldownMinutes} minutes");
            }

            List<string> consumedLimitations = limitations.Intersect(auth.GetConsumedLimitationNames()).ToList();
            var entitlements = new Entitlements { Features = features, Limitations = limitations.Except(consumedLimitations).ToList() };

            LicenseCheckResultDto result = await licenseService.CheckLicense(auth.UserId, entitlements);

            if (result.StatusCode == (int)HttpStatusCode.OK)
            {
                auth.CheckConsumedLimitations(consumedLimitations, fdId);
                auth.AddLimitationConsumptions(result.Limitations.Select(l => new NewLimitationConsumption(l.LimitationName, l.LimitationId, l.CurrentUserTransactionId)), fdId);
            }
            else if (result.StatusCode == (int)HttpStatusCode.NotFound)
            {
                auth.AddMissingLimitations(entitlements.Limitations);
            }

            return result;
        }

        /// <summary>
        /// Releases the fd id and gives back the consumptions that no fd id holds any more.
        /// </summary>
        /// <returns>The number of consumptions given back</returns>
        public async Task<int> ReleaseAsync(string fdId)
        {
            return await RollbackAsync(auth.RemoveLimitationConsumptions(fdId));
        }

        /// <summary>
        /// Gives back every consumption still held, forgets the user, clears the refresh token and
        /// signs out of the sign-in service.
        /// </summary>
        public async Task LogoutAsync()
        {
            await RollbackAsync(auth.RemoveAllLimitationConsumptions());
            auth.Logout();
            await authorizationClientService.LogoutAsync();
        }

        private async Task<int> RollbackAsync(List<LimitationConsumption> limitationConsumptions)
        {
            foreach (LimitationConsumption limitationConsumption in limitationConsumptions)
            {
                await licenseService.RollbackConsumption(limitationConsumption.LimitationId, limitationConsumption.TransactionId);
            }

            return limitationConsumptions.Count;
        }

        private static LicenseCheckResultDto Refusal(HttpStatusCode statusCode, string message)
        {
            return new LicenseCheckResultDto
            {
                Features = new List<FeatureResult>(),
                Limitations = new List<LimitationResult>(),
                StatusCode = (int)statusCode,
                Message = message
            };
        }
    }
}
