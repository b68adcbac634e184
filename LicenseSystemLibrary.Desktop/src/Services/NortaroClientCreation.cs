using LicenseSystemLibrary.Desktop.Models;
using Nortaro.Client;
using Nortaro.Client.Interfaces;

namespace LicenseSystemLibrary.Desktop.Services
{
    /// <summary>
    /// Creates and configures the Nortaro client using clean, strongly-typed settings.
    /// No CLI parsing – this is designed for use in a SettingsProvider.
    /// </summary>
    public class NortaroClientCreation : INortaroClientCreation
    {
        private readonly NortaroSettings _nortaroSettings;

        public NortaroClientCreation(NortaroSettings nortaroSettings)
        {
            _nortaroSettings = nortaroSettings;
        }

        /// <summary>
        /// Creates a fully configured INortaroClientV2.
        /// </summary>
        public INortaroClientV2 CreateNortaroClient()
        {
            var apiBaseUrl = _nortaroSettings.ApiBaseUrl;
            var isvId = _nortaroSettings.IsvId;
            var provisioningKey = _nortaroSettings.ProvisioningKey;
            var appDataFolder = _nortaroSettings.AppDataFolder;

            // The app data folder is set after the client is built, so files the client reads and
            // writes go under the configured folder.
            var nortaroClient = NortaroClientV2Factory.BuildClient(apiBaseUrl, isvId, provisioningKey);
            nortaroClient.SetAppDataFolder(appDataFolder);
            return SetSignatureValidation(nortaroClient);
        }

        /// <summary>
        /// Sets up digital signature validation using the modulus and exponent.
        /// </summary>
        private INortaroClientV2 SetSignatureValidation(INortaroClientV2 nortaroClient)
        {
            var modulus = _nortaroSettings.Modulus;
            var exponent = _nortaroSettings.Exponent;

            string publicKey =
          @"<RSAKeyValue>
      <Modulus>" + modulus + @"</Modulus>
      <Exponent>" + exponent + @"</Exponent>
</RSAKeyValue>";

            nortaroClient.SetSignaturePublicKeyXml(publicKey);
            // Validation mode 2 is passed as given to the Nortaro client.
            nortaroClient.SetSignatureValidationMode(2);

            return nortaroClient;
        }
    }
}
