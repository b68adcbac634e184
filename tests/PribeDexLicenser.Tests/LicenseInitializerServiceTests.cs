/*
 * Resolves the initializer and the licence service from the container and starts the licence
 * library. The settings point at an address with no listener and a key no one signs with. A
 * licence check then finds no licence, and the initializer still reports itself as initialized. A
 * fresh app data folder for each run keeps files from earlier runs from being found.
 */
using Autofac;

using LicenseSystemLibrary.Desktop.Models;

using PribeDex.Licenser.Services;

using Xunit;

namespace PribeDexLicenser.Tests;

public class LicenseInitializerServiceTests
{
    /// <summary>
    /// The public key is no one's (nothing signed passes it) and nothing listens at the address.
    /// The check finds no licence.
    /// </summary>
    [Fact]
    public async Task The_licence_library_started_with_the_users_settings_refuses_the_check()
    {
        // Both services come from this container, so the check uses the library that
        // InitializeAsync started.
        using var container = PipeTests.BuildContainer();
        var settings = new NortaroSettings
        {
            ApiBaseUrl = "http://127.0.0.1:9/",
            IsvId = Guid.NewGuid(),
            ProductId = Guid.NewGuid(),
            ProvisioningKey = "provisioning-key",
            Modulus = Convert.ToBase64String(Enumerable.Repeat((byte)0xC5, 256).ToArray()),
            Exponent = "AQAB",
            AppDataFolder = Path.Combine(Path.GetTempPath(), "licenser-tests-" + Guid.NewGuid().ToString("N"))
        };

        var initializer = container.Resolve<ILicenseInitializerService>();
        await initializer.InitializeAsync(settings);
        // Must follow InitializeAsync, which hands the settings to the licence service.
        var result = await container.Resolve<ILicenseService>().CheckLicense("user-1", new Entitlements { Features = ["Struct3D"], Limitations = ["Seat"] });

        Assert.True(initializer.IsLicenseServiceInitialized);
        // Nothing can be checked, so the answer is 404 and no limitation is granted.
        Assert.Equal((404, "No licenses found."), (result.StatusCode, result.Message));
        Assert.Empty(result.Limitations);
    }
}
