using Nortaro.Client;

namespace LicenseSystemLibrary.Desktop.Services
{
    /// <summary>
    /// Interface managing clients
    /// </summary>
    public interface IClientManager
    {
        /// <summary>
        /// Check if client is activated, activates client if not and returns the tokenkey
        /// </summary>
        /// <exception cref="ClientNotActivatedException"></exception>
        Task<Guid> EnsureClientIsActivated(LicenseDto licenseToUse, string clientId);
        /// <summary>
        /// Check if clientId is null and returns a clientId generated from the machine-id otherwise
        /// </summary>
        string EnsureClientId(string clientId);
        /// <summary>
        /// Returns the current client id with no activation step.
        /// </summary>
        string GetClientId();
    }   
}
