/*
 * Runs one pipe session per StartNewClient call, each on a client that the injected factory builds
 * from the pipe name and crypto guid, and hands logout to the licence manager.
 */
using System;
using System.Threading.Tasks;

namespace PribeDex.Licenser.Services
{
    public class PipeManager : IPipeManager
    {
        private readonly Func<string, string, IPipeClient> pipeClientFactory;
        private readonly ILicenseManager licenseManager;

        public PipeManager(Func<string, string, IPipeClient> pipeClientFactory, ILicenseManager licenseManager)
        {
            this.pipeClientFactory = pipeClientFactory;
            this.licenseManager = licenseManager;
        }

        /// <summary>
        /// Serves the main program over the named pipe; completes when the pipe closes.
        /// </summary>
        public async Task StartNewClient(string pipeName, string cryptoGuid)
        {
            // Each call builds a new client, so sessions share no client state; the factory takes
            // the name first, then the guid.
            IPipeClient pipeClient = pipeClientFactory(pipeName, cryptoGuid);
            await pipeClient.RunAsync();
        }

        public Task StartLogout()
        {
            return licenseManager.LogoutAsync();
        }
    }
}
