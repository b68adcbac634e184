using LicenseSystemLibrary.Desktop.Models;
using INortaroService = LicenseSystemLibrary.Desktop.Services.INortaroService;

using PribeDex.Licenser.Models;
using PribeDex.Licenser.Services;

using Xunit;

namespace PribeDexLicenser.Tests;

/// <summary>
/// The licence library's answers are the test's own refusals (404); nothing here is granted.
/// </summary>
public class LicenseManagerTests
{
    private readonly Auth auth = new();
    private readonly SignIn signIn = new();
    private readonly Settings settings = new();
    private readonly Initializer initializer = new();
    private readonly RefusingLicenseService licenseService = new();
    private readonly LicenseManager licenseManager;

    public LicenseManagerTests()
    {
        licenseManager = new LicenseManager(auth, signIn, settings, initializer, licenseService);
    }

    [Fact]
    public async Task A_check_signs_in_then_a_missing_limitation_is_refused_without_asking_again()
    {
        // The first check signs in, asks for Seat, is refused, and marks Seat missing.
        var first = await licenseManager.CheckLicenseAsync("fd1", new[] { "Struct3D" }, new[] { "Seat" }, CancellationToken.None);
        // Seat is now missing within the cooldown, so fd2 is answered 404 without asking the
        // service.
        var second = await licenseManager.CheckLicenseAsync("fd2", new[] { "Struct3D" }, new[] { "Seat" }, CancellationToken.None);
        await licenseManager.CheckLicenseAsync("fd3", new[] { "Struct3D" }, new[] { "Export" }, CancellationToken.None);

        // Only the first check signs in; silent sign-in comes first and yields nothing.
        Assert.Equal(new[] { "silent", "interactive" }, signIn.Calls);
        Assert.Equal("access-token", settings.AccessToken);
        Assert.Same(settings.Result, initializer.Settings);
        Assert.Equal("user-1", auth.UserId);

        Assert.Equal(404, first.StatusCode);
        Assert.Equal(404, second.StatusCode);
        // Only fd1's Seat and fd3's Export reached the service.
        Assert.Equal(new[] { "Seat", "Export" }, licenseService.Asked.Select(e => string.Join(",", e.Limitations)));
    }

    [Fact]
    public async Task Limitations_already_held_are_not_consumed_again_nor_joined_on_a_refusal()
    {
        // A user id is already set, so no sign-in is needed.
        auth.SetUserId("user-1");
        auth.AddLimitationConsumptions(new[] { new NewLimitationConsumption("Seat", Guid.NewGuid(), Guid.NewGuid()) }, "fd1");

        await licenseManager.CheckLicenseAsync("fd2", new[] { "Struct3D" }, new[] { "Seat", "Export" }, CancellationToken.None);

        // The Seat fd1 holds is not asked for again; only Export goes to the service.
        Assert.Equal(new[] { "Export" }, Assert.Single(licenseService.Asked).Limitations);
        // On a refusal fd2 does not join fd1's Seat, so releasing fd2 gives 0.
        Assert.Equal(0, await licenseManager.ReleaseAsync("fd2"));
        Assert.True(auth.HasMissingLimitations(new[] { "Export" }, LicenseManager.MissingLimitationsCooldownMinutes));
        Assert.Empty(signIn.Calls);
    }

    private sealed class SignIn : IAuthorizationClientService
    {
        public List<string> Calls { get; } = new();

        public Task<CommonLoginResult> SilentLoginAsync()
        {
            Calls.Add("silent");
            // A null result tells the manager the silent sign-in failed.
            return Task.FromResult<CommonLoginResult>(null!);
        }

        public Task<CommonLoginResult> LoginAsync(CancellationToken cancellationToken)
        {
            Calls.Add("interactive");
            return Task.FromResult(new CommonLoginResult { UserId = "user-1", AccessToken = "access-token" });
        }

        public Task LogoutAsync() => Task.CompletedTask;
    }

    private sealed class Settings : ILsssService
    {
        public string? AccessToken { get; private set; }
        public NortaroSettings Result { get; } = new();

        public Task<NortaroSettings> GetNortaroSettingsAsync(string accessToken)
        {
            AccessToken = accessToken;
            return Task.FromResult(Result);
        }
    }

    private sealed class Initializer : ILicenseInitializerService
    {
        public NortaroSettings? Settings { get; private set; }
        public bool IsLicenseServiceInitialized => Settings != null;

        public Task InitializeAsync(NortaroSettings licenseSettings)
        {
            Settings = licenseSettings;
            return Task.CompletedTask;
        }
    }

    private sealed class RefusingLicenseService : ILicenseService
    {
        public List<Entitlements> Asked { get; } = new();

        public void SetNortaroService(INortaroService nortaroService) { }

        public Task<LicenseCheckResultDto> CheckLicense(string userId, Entitlements entitlements)
        {
            Asked.Add(entitlements);
            return Task.FromResult(new LicenseCheckResultDto { Features = [], Limitations = [], StatusCode = 404, Message = "No licenses found." });
        }

        /// <summary>
        /// Throws on any rollback, since nothing should be consumed against a service that refuses
        /// everything.
        /// </summary>
        public Task<RollbackResultDto> RollbackConsumption(Guid limitationId, Guid transactionId) => throw new InvalidOperationException("Nothing was consumed");
    }
}
