using System;

namespace LicenseSystemLibrary.Desktop.Models
{
    /// <summary>
    /// Connection and signature settings. Modulus and Exponent feed the RSA key XML used to check
    /// signed offline files.
    /// </summary>
    public class NortaroSettings
    {
        public string ApiBaseUrl { get; set; } // e.g. "https://eu.staging.api.nortaro.net/api/v2.0"
        public Guid IsvId { get; set; }
        public string ProvisioningKey { get; set; }
        public Guid ProductId { get; set; }
        /// <summary>
        /// Not read by NortaroClientCreation, which builds the key from Modulus and Exponent.
        /// </summary>
        public string? SignaturePubKeyPem { get; set; }
        public string? Modulus { get; set; }
        public string? Exponent { get; set; }

        /// <summary>
        /// Folder given to the Nortaro client for its local files.
        /// </summary>
        public string AppDataFolder { get; set; }
        public string LicenseFileName { get; set; }    // e.g. "license.json"
        public string ActivationFileName { get; set; } // e.g. "activation.json"
    }
}
