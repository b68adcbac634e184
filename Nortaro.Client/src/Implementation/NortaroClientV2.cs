/*
 * Acts as a single entry point to a license server client: the constructor builds one API proxy
 * from the base URL and provisioning key, then gives that same proxy instance and ISV id to every
 * area client exposed through the interface properties. Configuration methods forward to the proxy
 * and return this, so calls can be chained in any order after construction. The app-data offline
 * storage strategy is created lazily on first use and is re-registered with the proxy after each
 * change to its folder or file names. The file readers load XML from disk with external resolution
 * turned off, then either check its signature through the proxy or deserialize it, mapping license
 * files into a LicenseInfoDto.
 */
namespace Nortaro.Client.Implementation
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Net.Http;
    using System.Security.Cryptography.X509Certificates;
    using System.Security.Cryptography.Xml;
    using System.Xml;
    using System.Xml.Serialization;
    using Interfaces;

    /// <summary>
    ///     A client for the Nortaro license server REST interface.
    /// </summary>
    internal class NortaroClientV2 : INortaroClientV2
    {
        /// <summary>
        /// The one proxy shared by this facade and every area client, so keys, headers, timeout and
        /// certificate settings applied through this class affect requests made by all of them.
        /// </summary>
        private readonly IApiProxiesV2 _nortaroApiProxy;
        /// <summary>
        /// Not readonly because the OfflineDataStorageStrategy property at the end creates it on
        /// first access; it stays null until that property is read directly or through
        /// SetAppDataFolder or one of the temp filename setters.
        /// </summary>
        private AppDataFolderOfflineDataStorageStrategy _offlineDataStorageStrategy;
        private readonly INortaroAdministrationClientV2 _administrationClient;
        private readonly INortaroCustomerClientV2 _customerClient;
        private readonly INortaroDataExchangeClientV2 _dataExchangeClient;
        private readonly INortaroDataGatheringClientV2 _dataGatheringClient;
        private readonly INortaroProductClientV2 _productClient;
        private readonly INortaroTemplateClientV2 _templateClient;
        private readonly INortaroLicenseClientV2 _licenseClient;
        private readonly INortaroLicenseBundleClientV2 _licenseBundleClient;
        private readonly INortaroLookupClientV2 _lookupClient;
        private readonly INortaroProvisioningClientV2 _provisioningClient;
        private readonly INortaroSessionClient _sessionClient;

        /// <summary>
        ///     Constructor of the Nortaro client.
        /// </summary>
        /// <param name="baseUrl">the api root url</param>
        /// <param name="isv_id">the isv to access</param>
        /// <param name="provisioningKey">the provisioning key for the isv</param>
        public NortaroClientV2(string baseUrl, Guid isv_id, string provisioningKey)
        {
            // Built first because each area client constructor below takes it as an argument.
            _nortaroApiProxy = new ApiProxiesV2(baseUrl, provisioningKey);
            // Every area client gets the same isv_id and the same proxy reference, so a setter
            // called later on this facade reaches them without rebuilding anything.
            _administrationClient = new NortaroAdministrationClientV2(isv_id, _nortaroApiProxy);
            _customerClient = new NortaroCustomerClientV2(isv_id, _nortaroApiProxy);
            _dataExchangeClient = new NortaroDataExchangeClientV2(isv_id, _nortaroApiProxy);
            _dataGatheringClient = new NortaroDataGatheringClientV2(isv_id, _nortaroApiProxy);
            _productClient = new NortaroProductClientV2(isv_id, _nortaroApiProxy);
            _templateClient = new NortaroTemplateClientV2(isv_id, _nortaroApiProxy);
            _licenseClient = new NortaroLicenseClientV2(isv_id, _nortaroApiProxy);
            _licenseBundleClient = new NortaroLicenseBundleClientV2(isv_id, _nortaroApiProxy);
            _lookupClient = new NortaroLookupClientV2(isv_id, _nortaroApiProxy);
            _provisioningClient = new NortaroProvisioningClientV2(isv_id, _nortaroApiProxy);
            _sessionClient = new NortaroSessionClient(isv_id, _nortaroApiProxy);
        }

        /// <inheritdoc cref="INortaroAdministrationClientV2" />
        INortaroAdministrationClientV2 INortaroClientV2.Administration => _administrationClient;

        /// <inheritdoc cref="INortaroCustomerClientV2" />
        INortaroCustomerClientV2 INortaroClientV2.Customer => _customerClient;

        /// <inheritdoc cref="INortaroDataExchangeClientV2" />
        INortaroDataExchangeClientV2 INortaroClientV2.DataExchange => _dataExchangeClient;

        /// <inheritdoc cref="INortaroDataGatheringClientV2" />
        INortaroDataGatheringClientV2 INortaroClientV2.DataGathering => _dataGatheringClient;

        /// <inheritdoc cref="INortaroLicenseClientV2" />
        INortaroLicenseClientV2 INortaroClientV2.License => _licenseClient;

        /// <inheritdoc cref="INortaroLicenseBundleClientV2" />
        INortaroLicenseBundleClientV2 INortaroClientV2.LicenseBundle => _licenseBundleClient;

        /// <inheritdoc cref="INortaroProductClientV2" />
        INortaroProductClientV2 INortaroClientV2.Product => _productClient;

        /// <inheritdoc cref="INortaroTemplateClientV2" />
        INortaroTemplateClientV2 INortaroClientV2.Template => _templateClient;

        /// <inheritdoc cref="INortaroLookupClientV2" />
        INortaroLookupClientV2 INortaroClientV2.Lookup => _lookupClient;

        /// <inheritdoc cref="INortaroProvisioningClientV2" />
        INortaroProvisioningClientV2 INortaroClientV2.Provisioning => _provisioningClient;

        /// <inheritdoc />
        IApiProxiesV2 INortaroClientV2.ApiProxy => _nortaroApiProxy;

        /// <inheritdoc cref="INortaroClientV2.SetSignatureValidationMode(int)" />
        public INortaroClientV2 SetSignatureValidationMode(int signatureValidationMode)
        {
            // Pure forwarding; returning this lets configuration calls be chained, a pattern the
            // setters below follow too.
            _nortaroApiProxy.SetSignatureValidationMode(signatureValidationMode);
            return this;
        }

        /// <inheritdoc cref="INortaroClientV2.SetAppDataFolder" />
        public INortaroClientV2 SetAppDataFolder(string appDataFolder)
        {
            // Reading the property creates the app-data strategy if this is its first use, so the
            // folder is set on the instance kept in the field.
            OfflineDataStorageStrategy.SetAppDataFolder(appDataFolder);
            // Registered again after every change so the proxy uses the app-data strategy,
            // replacing any strategy passed earlier to SetOfflineDataStorageStrategy.
            _nortaroApiProxy.SetDataStorageStrategy(OfflineDataStorageStrategy);
            return this;
        }

        /// <inheritdoc cref="INortaroClientV2.SetOfflineDataStorageStrategy(ITemporaryOfflineDataStorageStrategy)" />
        public INortaroClientV2 SetOfflineDataStorageStrategy(ITemporaryOfflineDataStorageStrategy offlineDataStorageStrategy)
        {
            // The caller's strategy goes straight to the proxy and the lazily created app-data
            // field is left alone, so a later SetAppDataFolder or temp filename call switches the
            // proxy back to the app-data strategy.
            _nortaroApiProxy.SetDataStorageStrategy(offlineDataStorageStrategy);
            return this;
        }

        /// <inheritdoc cref="INortaroClientV2.SetSignatureCertificate(byte[])" />
        public INortaroClientV2 SetSignatureCertificate(byte[] rawData)
        {
            // The certificate is disposed when the block ends, so the key handed on is built into
            // a new PublicKey from the certificate's OID, encoded parameters and encoded key value
            // before that happens.
            using (var cert = new X509Certificate2(rawData))
            {
                var publicKey = new PublicKey(
                    cert.PublicKey.Oid,
                    cert.PublicKey.EncodedParameters,
                    cert.PublicKey.EncodedKeyValue);

                // Shares the RSA check below, so a certificate holding a DSA key ends in an
                // ArgumentException.
                SetSignaturePublicKey(publicKey);
            }

            return this;
        }

        /// <inheritdoc cref="INortaroClientV2.SetSignaturePublicKeyXml(string)" />
        public INortaroClientV2 SetSignaturePublicKeyXml(string publicKeyXml)
        {
            // FromXmlString expects an RSAKeyValue element holding at least Modulus and Exponent;
            // malformed XML throws before the proxy is touched, and no type check is needed
            // because the provider is always RSA.
            var rsaKey = new System.Security.Cryptography.RSACryptoServiceProvider();
            rsaKey.FromXmlString(publicKeyXml);

            _nortaroApiProxy.SetSignaturePublicKey(rsaKey);
            return this;
        }

        /// <inheritdoc cref="INortaroClientV2.SetSignaturePublicKey(PublicKey)" />
        public INortaroClientV2 SetSignaturePublicKey(PublicKey publicKey)
        {
            // Only RSA keys pass; the pattern both tests the type and yields the cast key, and a
            // null publicKey fails here with a NullReferenceException rather than the
            // ArgumentException.
            if (!(publicKey.Key is System.Security.Cryptography.RSA rsa))
            {
                throw new ArgumentException("The given public key must be a RSA key.");
            }

            _nortaroApiProxy.SetSignaturePublicKey(rsa);
            return this;
        }

        /// <inheritdoc cref="INortaroClientV2.SetSignatureSymmetricKey" />
        public INortaroClientV2 SetSignatureSymmetricKey(string symmetricEncryptionKey)
        {
            _nortaroApiProxy.SetSignatureSymmetricKey(symmetricEncryptionKey);
            return this;
        }

        /// <inheritdoc cref="INortaroClientV2.SetProvisioningKey" />
        public INortaroClientV2 SetProvisioningKey(string provisioningKey)
        {
            _nortaroApiProxy.SetProvisioningKey(provisioningKey);
            return this;
        }

        /// <inheritdoc cref="INortaroClientV2.SetAdminKey" />
        public INortaroClientV2 SetAdminKey(string adminKey)
        {
            _nortaroApiProxy.SetAdminKey(adminKey);
            return this;
        }

        /// <inheritdoc cref="INortaroClientV2.SetBearer" />
        public INortaroClientV2 SetBearer(string bearer)
        {
            _nortaroApiProxy.SetBearer(bearer);
            return this;
        }

        /// <inheritdoc cref="INortaroClientV2.SetLastModifiedByHeader" />
        public INortaroClientV2 SetLastModifiedByHeader(string lastModifiedById)
        {
            _nortaroApiProxy.SetLastModifiedById(lastModifiedById);
            return this;
        }

        /// <inheritdoc cref="INortaroClientV2.SetHttpClientTimeout" />
        public INortaroClientV2 SetHttpClientTimeout(TimeSpan timeout)
        {
            _nortaroApiProxy.SetHttpClientTimeout(timeout);
            return this;
        }

        /// <inheritdoc cref="INortaroClientV2.SetCheckHttpsCertificate" />
        public INortaroClientV2 SetCheckHttpsCertificate(bool check = true)
        {
            // Calling it with no argument turns the check on, since the parameter defaults to
            // true.
            _nortaroApiProxy.SetCheckHttpsCertificate(check);
            return this;
        }

        /// <inheritdoc cref="INortaroClientV2.HttpsChainOfTrust" />
        public IEnumerable<DeviceInfos.CertificateInfoDto> HttpsChainOfTrust => _nortaroApiProxy.HttpsChainOfTrust;

        /// <inheritdoc cref="INortaroClientV2.IsFileSignatureValid(string)" />
        public bool IsFileSignatureValid(string licenseFilePath)
        {
            var xmlDocument = new XmlDocument();
            // Clearing the resolver stops Load from fetching external DTDs or entities named in
            // the file.
            xmlDocument.XmlResolver = null;
            // Load sits outside the try, so a missing file or malformed XML still throws to the
            // caller; only failures inside signature validation are turned into false.
            xmlDocument.Load(licenseFilePath);
            var valid = false;
            try
            {
                // Any exception from the proxy is written to the console and leaves valid at
                // false, so a caller cannot tell a bad signature from a validation error.
                valid = _nortaroApiProxy.IsFileSignatureValid(xmlDocument);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.ToString());
            }

            return valid;
        }

        /// <inheritdoc cref="INortaroClientV2.ReadLicenseFile(string)" />
        public LicenseInfoDto ReadLicenseFile(string licenseFilePath)
        {
            var xmlDocument = new XmlDocument();
            // Same resolver rule as in IsFileSignatureValid; load errors propagate to the caller.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(licenseFilePath);
            var serializer = new XmlSerializer(typeof(Xml.LicenseXmlDto));
            XmlReader reader = new XmlNodeReader(xmlDocument);

            // Deserialize throws InvalidOperationException when the root element or its content
            // does not match LicenseXmlDto.
            var licenseXml = (Xml.LicenseXmlDto)serializer.Deserialize(reader);
            // Customer, software release limitation and license type stay null when absent, the
            // type being treated as absent when its id is Guid.Empty. Is_license_active is always
            // true here because the file is not checked against the server. Expiry compares with
            // today's UTC date: an expiration equal to today is valid and not expired, while a
            // null expiration is not expired and, through lifted comparison, not valid either.
            // Enumerable.Select throws ArgumentNullException if any deserialized collection is
            // null.
            var licenseInfo = new LicenseInfoDto
            {
                License_key = licenseXml.LicenseKey,
                Customer = licenseXml.Customer == null ? null : new CustomerAccountDto
                {
                    Customer_id = licenseXml.Customer.CustomerId,
                    Customer_number = licenseXml.Customer.CustomerNumber,
                    Company_name = licenseXml.Customer.CompanyName
                },
                License_name = licenseXml.LicenseName,
                Legacy_license_key = licenseXml.LegacyLicenseKey,
                License_type = Guid.Empty == licenseXml.LicenseTypeId ? null : new LicenseTypeDto
                {
                    Id = licenseXml.LicenseTypeId,
                    Name = licenseXml.LicenseTypeName
                },
                Client_id = licenseXml.Client_id,
                Product_name = licenseXml.ProductName,
                Product_id = licenseXml.ProductId,
                Template_name = licenseXml.TemplateName,
                Template_id = licenseXml.TemplateId,
                Provisioning_mode = (ProvisioningMode)licenseXml.ProvisioningMode,
                Start_date_utc = licenseXml.StartDateUtc,
                Expiration_date_utc = licenseXml.ExpirationDateUtc,
                Is_license_active = true,
                Is_license_expired = licenseXml.ExpirationDateUtc != null && licenseXml.ExpirationDateUtc < DateTime.UtcNow.Date,
                Is_license_valid = DateTime.UtcNow.Date <= licenseXml.ExpirationDateUtc,
                Is_temporary = licenseXml.IsTemporary,
                Software_release_limitation = licenseXml.SoftwareReleaseLimitation == null ? null : new SoftwareReleaseLimitationDto
                {
                    Id = licenseXml.SoftwareReleaseLimitation.Id,
                    Product_id = licenseXml.SoftwareReleaseLimitation.ProductId,
                    Software_release = licenseXml.SoftwareReleaseLimitation.SoftwareRelease,
                    Description = licenseXml.SoftwareReleaseLimitation.Description
                },
                Session_period = licenseXml.SessionPeriod,
                Heartbeat_period = licenseXml.HeartBeatPeriod,
                Freeride = licenseXml.FreeRide,
                Features = licenseXml.Features.Select(f => new ProvisioningFeatureDto
                {
                    Id = f.Id,
                    Name = f.Name,
                    Description = f.Description,
                    Is_active = f.IsActive,
                    Expiration_date_utc = f.ExpirationDateUtc
                }).ToList(),
                Limitations = licenseXml.Limitations.Select(l => new ProvisioningLimitationDto
                {
                    Id = l.Id,
                    Name = l.Name,
                    Description = l.Description,
                    Value = l.Value,
                    Consumption_reset_mode = l.ConsumptionResetMode == null ? null : (ConsumptionResetPeriod?)l.ConsumptionResetMode,
                    Consumption_reset_period_days = l.ConsumptionResetPeriodDays
                }).ToList(),
                Variables = licenseXml.Variables.Select(v => new ProvisioningVariableDto
                {
                    Id = v.Id,
                    Name = v.Name,
                    Description = v.Description,
                    Value = v.Value
                }).ToList(),
                Constrained_variables = licenseXml.ConstrainedVariables.Select(v => new ProvisioningConstrainedVariableDto
                {
                    Id = v.Id,
                    Name = v.Name,
                    Description = v.Description,
                    CustomListId = v.CustomListId,
                    Value = v.Values
                }).ToList(),
                License_users = licenseXml.LicenseUsers.Select(u => new LicenseUserDto
                {
                    User_id = u.UserId,
                    License_id = u.LicenseId,
                    Name = u.Name,
                    Is_active = u.IsActive,
                    Created_date_utc = u.CreatedDateUtc,
                    Modified_date_utc = u.ModifiedDateUtc,
                    Last_modified_by = u.LastModifiedBy
                }).ToList()
            };
            return licenseInfo;
        }

        /// <inheritdoc cref="INortaroClientV2.ReadActivationFile(string)" />
        public Xml.ActivationDto ReadActivationFile(string activationFilePath)
        {
            var xmlDocument = new XmlDocument();
            // Same loading rules as the license reader; the deserialized DTO is returned as it is,
            // with no mapping.
            xmlDocument.XmlResolver = null;
            xmlDocument.Load(activationFilePath);
            var serializer = new XmlSerializer(typeof(Xml.ActivationDto));
            XmlReader reader = new XmlNodeReader(xmlDocument);

            return (Xml.ActivationDto)serializer.Deserialize(reader);
        }

        /// <inheritdoc cref="INortaroClientV2.GetOfflineLicense" />
        public ApiResponse<LicenseInfoDto> GetOfflineLicense()
        {
            // The result comes entirely from the proxy, with no XML handling in this class.
            return _nortaroApiProxy.GetOfflineLicense();
        }

        /// <inheritdoc cref="INortaroClientV2.Session" />
        public INortaroSessionClient Session => _sessionClient;

        /// <summary>
        /// Removing first makes this a replacement rather than an append, and a null or empty value
        /// just deletes the header; Remove returns false instead of throwing when the header is
        /// absent.
        /// </summary>
        public INortaroClientV2 SetHttpRequestHeader(string headerName, string headerValue)
        {
            _nortaroApiProxy.DefaultRequestHeaders.Remove(headerName);
            if (!string.IsNullOrEmpty(headerValue))
            {
                _nortaroApiProxy.DefaultRequestHeaders.Add(headerName, headerValue);
            }
            return this;
        }

        /// <summary>
        /// Appends instead of replacing, so calling it twice with the same name gives the header
        /// two values, unlike SetHttpRequestHeader.
        /// </summary>
        public INortaroClientV2 AddHttpRequestHeader(string headerName, string headerValue)
        {
            _nortaroApiProxy.DefaultRequestHeaders.Add(headerName, headerValue);
            return this;
        }

        /// <summary>
        /// Returns false, with values left null, when no default header of that name is set.
        /// </summary>
        public bool TryGetHttpRequestHeader(string headerName, out IEnumerable<string> values)
        {
            return _nortaroApiProxy.DefaultRequestHeaders.TryGetValues(headerName, out values);
        }

        /// <summary>
        /// A license with no release limitation, or one whose release text is null or empty, is
        /// always compliant; a null licenseInfo throws a NullReferenceException.
        /// </summary>
        public bool IsReleaseCompliant(LicenseInfoDto licenseInfo, string release)
        {
            if (string.IsNullOrEmpty(licenseInfo.Software_release_limitation?.Software_release))
            {
                return true;
            }
            // The licensed release is passed first and the checked release second, and a result of
            // zero or more is taken as compliant.
            return 0 <= ReleaseCheck.Compare(licenseInfo.Software_release_limitation.Software_release, release);
        }

        /// <inheritdoc cref="SetTempOfflineLicenseFilenames"/>
        public INortaroClientV2 SetTempOfflineLicenseFilenames(string licenseFileName, string signatureFileName)
        {
            // Like SetAppDataFolder: the change is made on the lazily created app-data strategy,
            // which is then registered with the proxy again.
            OfflineDataStorageStrategy.SetTempOfflineLicenseFilenames(licenseFileName, signatureFileName);
            _nortaroApiProxy.SetDataStorageStrategy(OfflineDataStorageStrategy);
            return this;
        }

        /// <inheritdoc cref="SetTempOfflineSessionFilename"/>
        public INortaroClientV2 SetTempOfflineSessionFilename(string sessionFileName)
        {
            // Same pattern for the session file name, so this also replaces any custom strategy on
            // the proxy.
            OfflineDataStorageStrategy.SetTempOfflineSessionFilename(sessionFileName);
            _nortaroApiProxy.SetDataStorageStrategy(OfflineDataStorageStrategy);
            return this;
        }

        /// <inheritdoc cref="OfflineDataStorageStrategy"/>
        public AppDataFolderOfflineDataStorageStrategy OfflineDataStorageStrategy => _offlineDataStorageStrategy ?? (_offlineDataStorageStrategy = new AppDataFolderOfflineDataStorageStrategy());
    }
}
