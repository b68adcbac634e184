using System;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;
using Nortaro.Client.DeviceInfos;

namespace Nortaro.Client.Interfaces
{
    /// <summary>
    /// A client for the Nortaro license server REST interface, built by
    /// <see cref="NortaroClientV2Factory.BuildClient"/>. All facets share one proxy, so every setter
    /// applies to all of them; the setters return the client for chaining.
    /// </summary>
    public interface INortaroClientV2
    {
        INortaroAdministrationClientV2 Administration { get; }
        INortaroCustomerClientV2 Customer { get; }
        INortaroDataExchangeClientV2 DataExchange { get; }
        INortaroDataGatheringClientV2 DataGathering { get; }
        INortaroLicenseClientV2 License { get; }
        INortaroLicenseBundleClientV2 LicenseBundle { get; }
        INortaroProductClientV2 Product { get; }
        INortaroTemplateClientV2 Template { get; }
        INortaroLookupClientV2 Lookup { get; }
        INortaroProvisioningClientV2 Provisioning { get; }
        INortaroSessionClient Session { get; }

        /// <summary>
        /// The proxy that sends every request of the facets.
        /// </summary>
        IApiProxiesV2 ApiProxy { get; }

        /// <summary>
        /// 0 checks no signature, 1 checks responses, nonces and offline data against the symmetric
        /// key (HMAC-SHA256), 2 against the RSA public key (SHA256, PKCS#1).
        /// </summary>
        INortaroClientV2 SetSignatureValidationMode(int signatureValidationMode);

        /// <summary>
        /// Keeps offline license, session and queued heartbeat data in this folder.
        /// </summary>
        INortaroClientV2 SetAppDataFolder(string appDataFolder);
        INortaroClientV2 SetOfflineDataStorageStrategy(ITemporaryOfflineDataStorageStrategy offlineDataStorageStrategy);
        INortaroClientV2 SetSignatureCertificate(byte[] rawData);
        INortaroClientV2 SetSignaturePublicKeyXml(string publicKeyXml);
        INortaroClientV2 SetSignaturePublicKey(PublicKey publicKey);
        INortaroClientV2 SetSignatureSymmetricKey(string symmetricEncryptionKey);
        INortaroClientV2 SetProvisioningKey(string provisioningKey);
        INortaroClientV2 SetAdminKey(string adminKey);
        INortaroClientV2 SetBearer(string bearer);
        INortaroClientV2 SetLastModifiedByHeader(string lastModifiedById);
        INortaroClientV2 SetHttpClientTimeout(TimeSpan timeout);

        /// <summary>
        /// Records the chain of trust of the next HTTPS connection in <see cref="HttpsChainOfTrust"/>.
        /// </summary>
        INortaroClientV2 SetCheckHttpsCertificate(bool check = true);
        IEnumerable<CertificateInfoDto> HttpsChainOfTrust { get; }
        INortaroClientV2 SetHttpRequestHeader(string headerName, string headerValue);
        INortaroClientV2 AddHttpRequestHeader(string headerName, string headerValue);
        bool TryGetHttpRequestHeader(string headerName, out IEnumerable<string> values);

        /// <summary>
        /// Checks the XML signature of a license or activation file against the RSA public key.
        /// </summary>
        bool IsFileSignatureValid(string licenseFilePath);
        LicenseInfoDto ReadLicenseFile(string licenseFilePath);
        Xml.ActivationDto ReadActivationFile(string activationFilePath);

        /// <summary>
        /// The license info kept by the last activation or heartbeat, if its signature holds.
        /// </summary>
        ApiResponse<LicenseInfoDto> GetOfflineLicense();

        /// <summary>
        /// True when the license has no software release limitation or its release is at least the
        /// given one (see <see cref="ReleaseCheck.Compare"/>).
        /// </summary>
        bool IsReleaseCompliant(LicenseInfoDto licenseInfo, string release);
        INortaroClientV2 SetTempOfflineLicenseFilenames(string licenseFileName, string signatureFileName);
        INortaroClientV2 SetTempOfflineSessionFilename(string sessionFileName);
    }
}
