/*
 * Connects the license service to an INortaroService built from settings given at run time.
 * InitializeAsync opens a child Autofac scope holding the settings and the license library
 * registrations, resolves the service there, passes it to the license service and then raises
 * IsLicenseServiceInitialized.
 */
using System.Threading.Tasks;

using Autofac;

using LicenseSystemLibrary.Desktop;
using LicenseSystemLibrary.Desktop.Models;
using LicenseSystemLibrary.Desktop.Services;

namespace PribeDex.Licenser.Services
{
    public class LicenseInitializerService : ILicenseInitializerService
    {
        private readonly ILifetimeScope container;
        private readonly ILicenseService licenseService;

        public LicenseInitializerService(ILifetimeScope container, ILicenseService licenseService)
        { 
            this.container = container;
            this.licenseService = licenseService;
        }

        public bool IsLicenseServiceInitialized { get; private set; }

        public async Task InitializeAsync(NortaroSettings licenseSettings)
        {
            // Each call opens a new child scope, so a second call registers everything again and
            // hands over a new service.
            ILifetimeScope childLifetimeScope = container.BeginLifetimeScope(child =>
            {
                child.RegisterInstance(licenseSettings)
                     .As<NortaroSettings>().SingleInstance();

                AutofacLicenseSystemModule.RegisterLicenseSystemLibrary(child, licenseSettings);
            });

            // The service is resolved from the child scope instead of the root one,
            // so it uses the settings registered above.
            INortaroService nortaroService = childLifetimeScope.Resolve<INortaroService>();
            licenseService.SetNortaroService(nortaroService);

            // The flag is set only after the hand-over returns; if resolving throws, it stays
            // false.
            IsLicenseServiceInitialized = true;

            // The work is synchronous; this await only satisfies the async signature.
            await Task.CompletedTask;
        }
    }
}
