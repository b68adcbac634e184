using Nortaro.Client.Interfaces;

namespace LicenseSystemLibrary.Desktop.Services
{
    /// <summary>
    /// Responsible for creating and configuring the Nortaro client.
    /// </summary>
    public interface INortaroClientCreation
    {
        /// <summary>
        /// Creates and configures the Nortaro client.
        /// </summary>
        INortaroClientV2 CreateNortaroClient();
    }
}
