/*
 * Declares one contract for the license-server proxy. It has synchronous members that set or
 * expose keys, the bearer, the timeout, HTTPS checking, signature checking, headers and offline
 * storage, plus one Task-returning member for each REST operation. Every operation takes isv_id as
 * its first argument and a CancellationToken as its last, and moves its bodies as the DTO classes
 * of this namespace. Several operations are overloaded on the body type, so the static type of the
 * DTO passed decides which one is called. The provisioning members connect through shared types:
 * LicenseInfoDto flows from activation into heartbeats and offline reads, and SessionRequestDto
 * and SessionStatusDto flow through sessions.
 */
namespace Nortaro.Client
{
    using System;
    using System.Collections.Generic;
    using System.Net.Http.Headers;
    using System.Security.Cryptography;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Xml;
    using Nortaro.Client.DeviceInfos;
    using Nortaro.Client.Interfaces;

    /// <summary>
    /// The proxy of the license server's REST interface that all facets of the client share: its
    /// keys, headers, signature checks and offline data, and one member per operation. Each
    /// operation throws ApiException for an answer other than the expected one.
    /// </summary>
    public interface IApiProxiesV2
    {
        /// <summary>
        /// None of the setters return anything. A caller that needs a previous key, bearer, timeout
        /// or mode must keep its own copy, because the interface only exposes DataStorageStrategy,
        /// HttpsChainOfTrust and DefaultRequestHeaders for reading.
        /// </summary>
        void SetSignatureValidationMode(int signatureValidationMode);
        /// <summary>
        /// The only setter with a matching getter: SetDataStorageStrategy takes the same
        /// ITemporaryOfflineDataStorageStrategy type that the DataStorageStrategy property below
        /// returns.
        /// </summary>
        void SetDataStorageStrategy(ITemporaryOfflineDataStorageStrategy strategy);
        ITemporaryOfflineDataStorageStrategy DataStorageStrategy { get; }
        /// <summary>
        /// Signature keys come in two forms: an RSA object for public-key checks and a string for
        /// the symmetric variant. Each has its own setter, and neither one replaces the other in
        /// this signature.
        /// </summary>
        void SetSignaturePublicKey(RSA signaturePublicKeyRsa);
        void SetSignatureSymmetricKey(string symmetricEncryptionKey);
        void SetProvisioningKey(string provisioningKey);
        void SetAdminKey(string adminKey);
        void SetBearer(string bearer);
        void SetLastModifiedById(string lastModifiedById);
        /// <summary>
        /// Takes a TimeSpan. For example, TimeSpan.FromSeconds(30) is passed as is, with no unit
        /// conversion on the caller's side.
        /// </summary>
        void SetHttpClientTimeout(TimeSpan timeout);
        void SetCheckHttpsCertificate(bool check);
        /// <summary>
        /// Each element holds Subject, Issuer, Thumbprint and NotAfter of one certificate. NotAfter
        /// is a DateTime, not a DateTimeOffset, so it carries no offset of its own.
        /// </summary>
        IEnumerable<CertificateInfoDto> HttpsChainOfTrust { get; }
        /// <summary>
        /// The System.Net.Http header collection: Add validates a value and throws FormatException
        /// on a malformed one, while TryAddWithoutValidation accepts it unchecked and returns a
        /// bool.
        /// </summary>
        HttpRequestHeaders DefaultRequestHeaders { get; }
        /// <summary>
        /// Takes a parsed XmlDocument, not a path, so the caller loads the document first, for
        /// example with XmlDocument.Load, and gets a bool rather than an exception for the verdict.
        /// </summary>
        bool IsFileSignatureValid(XmlDocument licenseXml);
        /// <summary>
        /// Synchronous and without isv_id or token. It wraps the same LicenseInfoDto type that
        /// ActivateLicenseAsync and AddHeartbeatAsync return in an ApiResponse.
        /// </summary>
        ApiResponse<LicenseInfoDto> GetOfflineLicense();
        /// <summary>
        /// The out pair has the argument and result types of OpenSessionAsync. C# makes every
        /// implementation assign both out values before it returns, whether the result is true or
        /// false.
        /// </summary>
        bool TryGetSessionStatus(out SessionRequestDto sessionRequest, out SessionStatusDto sessionStatus);

        // Operations that ApiProxiesV2.Administration.cs, ApiProxiesV2.Variables.cs and ApiProxiesV2.cs hold
        Task ValidateAssignmentsAsync(Guid isv_id, CancellationToken cancellationToken);
        Task ValidateAlertsAsync(Guid isv_id, CancellationToken cancellationToken);
        Task ValidateConsumptionBalancesAsync(Guid isv_id, CancellationToken cancellationToken);
        Task ValidateAssignmentsByProductIdAsync(Guid isv_id, Guid product_id, ValidateAssignmentsDto aDto, CancellationToken cancellationToken);
        Task<VariableDto> UpdateVariableAsync(Guid isv_id, Guid product_id, VariableDto variableDto, CancellationToken cancellationToken);
        Task<VariableDto> GetVariableByIdAsync(Guid isv_id, Guid product_id, Guid variable_id, CancellationToken cancellationToken);
        Task DeleteVariableAsync(Guid isv_id, Guid product_id, Guid variable_id, CancellationToken cancellationToken);
        /// <summary>
        /// template_id and history_id are both Guids side by side, so swapped arguments still
        /// compile; named arguments guard against that.
        /// </summary>
        Task<HistoryDto> GetTemplateHistoryDetailAsync(Guid isv_id, Guid template_id, Guid history_id, CancellationToken cancellationToken);

        // Administration: custom lists
        Task<ICollection<CustomListDto>> GetAllCustomListsAsync(Guid isv_id, CancellationToken cancellationToken);
        Task<CustomListDto> AddCustomListAsync(Guid isv_id, CustomListDto custom_list, CancellationToken cancellationToken);
        Task<CustomListDto> UpdateCustomListAsync(Guid isv_id, CustomListDto custom_list, CancellationToken cancellationToken);
        Task<CustomListDto> PatchCustomListAsync(Guid isv_id, CustomListDto custom_list, CancellationToken cancellationToken);
        Task<CustomListDto> GetCustomListAsync(Guid isv_id, Guid custom_list_id, CancellationToken cancellationToken);
        Task DeleteCustomListAsync(Guid isv_id, Guid custom_list_id, CancellationToken cancellationToken);
        Task<MigrateDatabaseInfoDto> MigrateDatabaseAsync(Guid isv_id, CancellationToken cancellationToken);

        // Customers
        Task<ICollection<CustomerDto>> GetAllCustomersAsync(Guid isv_id, string name, CancellationToken cancellationToken);
        /// <summary>
        /// Overloaded with the data-exchange AddCustomerAsync below; the second argument's static
        /// type picks the route. A bare null literal there doesn't compile, because both overloads
        /// fit, so it needs a cast such as (CustomerDto)null.
        /// </summary>
        Task<CustomerDto> AddCustomerAsync(Guid isv_id, CustomerDto customer, CancellationToken cancellationToken);
        Task<CustomerDto> UpdateCustomerAsync(Guid isv_id, CustomerDto customer, CancellationToken cancellationToken);
        Task<ICollection<CustomerLightDto>> GetAllCustomersLightAsync(Guid isv_id, CancellationToken cancellationToken);
        Task<CustomerLazyLoadDto> GetFilteredCustomersAsync(Guid isv_id, CustomerFilterDto customerFilter, CancellationToken cancellationToken);
        Task<CustomerDto> GetCustomerAsync(Guid isv_id, Guid customer_id, CancellationToken cancellationToken);
        Task<CustomerDto> DeleteCustomerAsync(Guid isv_id, Guid customer_id, CancellationToken cancellationToken);
        Task<CustomerDto> GetCustomerByNumberAsync(Guid isv_id, string customer_number, CancellationToken cancellationToken);
        Task<ICollection<CustomerContactDto>> GetCustomerContactsAsync(Guid isv_id, Guid customer_id, CancellationToken cancellationToken);
        Task<CustomerContactDto> AddCustomerContactAsync(Guid isv_id, Guid customer_id, CustomerContactDto contact, CancellationToken cancellationToken);
        Task<CustomerContactDto> UpdateCustomerContactAsync(Guid isv_id, Guid customer_id, CustomerContactDto contact, CancellationToken cancellationToken);
        Task<CustomerContactDto> ToggleCustomerContactStateAsync(Guid isv_id, Guid customer_id, Guid contact_id, CancellationToken cancellationToken);
        /// <summary>
        /// remove_b2c_identity is a plain bool with no default, so every call must state it
        /// explicitly.
        /// </summary>
        Task<CustomerContactDto> DeleteCustomerContactAsync(Guid isv_id, Guid customer_id, Guid contact_id, bool remove_b2c_identity, CancellationToken cancellationToken);
        Task<ICollection<CustomerContactDto>> GetCustomerContactByUserIdAsync(Guid isv_id, CancellationToken cancellationToken);
        Task<ICollection<string>> GetCustomerContactLanguagesAsync(Guid isv_id, CancellationToken cancellationToken);
        Task<ICollection<CustomerTypeDto>> GetCustomerTypesAsync(Guid isv_id, string name, CancellationToken cancellationToken);
        Task<CustomerTypeDto> AddCustomerTypeAsync(Guid isv_id, CustomerTypeDto type, CancellationToken cancellationToken);
        Task<CustomerTypeDto> UpdateCustomerTypeAsync(Guid isv_id, CustomerTypeDto type, CancellationToken cancellationToken);
        /// <summary>
        /// type_id and new_type_id are both Guids in a row, so swapping them compiles silently; the
        /// same shape recurs in DeleteTemplateAsync and DeleteSoftwareReleaseLimitationAsync.
        /// </summary>
        Task<CustomerTypeDto> RemoveCustomerTypeAsync(Guid isv_id, Guid type_id, Guid new_type_id, CancellationToken cancellationToken);
        /// <summary>
        /// The element type is object, so the items come back untyped and a caller must inspect or
        /// cast each one before use.
        /// </summary>
        Task<ICollection<object>> GetCustomerCountAsync(Guid isv_id, CancellationToken cancellationToken);

        // Data exchange
        Task<CustomerDto> AddCustomerAsync(Guid isv_id, DataExchangeAddCustomerDto customerDto, CancellationToken cancellationToken);
        Task<CustomerDto> UpdateCustomerAsync(Guid isv_id, DataExchangeUpdateCustomerDto customerDto, CancellationToken cancellationToken);
        Task<CustomerContactDto> AddOrUpdateCustomerContactAsync(Guid isv_id, DataExchangeAddOrUpdateCustomerContactDto customerContactDto, CancellationToken cancellationToken);
        /// <summary>
        /// Returns only a Guid, while the AddLicenseAsync overload that takes a LicenseDto returns
        /// a whole LicenseDto. The result type therefore follows from the body type chosen.
        /// </summary>
        Task<Guid> AddLicenseAsync(Guid isv_id, DataExchangeAddLicenseDto licenseDto, CancellationToken cancellationToken);
        Task<Guid> UpdateLicenseAsync(Guid isv_id, DataExchangeUpdateLicenseDto licenseDto, CancellationToken cancellationToken);
        Task<Guid> AddLicenseByDetailsAsync(Guid isv_id, LicenseImportByDetailsDto licenseDto, CancellationToken cancellationToken);
        Task<Guid> UpdateLicenseByDetailsAsync(Guid isv_id, LicenseImportByDetailsPutDto licenseDto, CancellationToken cancellationToken);
        Task<Guid> PatchLicenseByDetailsAsync(Guid isv_id, LicenseImportByDetailsPatchDto licenseDto, CancellationToken cancellationToken);
        /// <summary>
        /// overwrite_existing and resume_on_error are bool?, so null is a third choice beside true
        /// and false. The delimiter is a string, not a char, and the CSV comes in through a
        /// FileParameter.
        /// </summary>
        Task<ImportResultDto> ImportCustomersFromCsvAsync(Guid isv_id, string delimiter, bool? overwrite_existing, bool? resume_on_error, FileParameter file, CancellationToken cancellationToken);
        Task<ImportResultDto> ImportLicensesFromCsvAsync(Guid isv_id, Guid? product_id, string delimiter, bool? resume_on_error, FileParameter file, CancellationToken cancellationToken);
        /// <summary>
        /// Both template downloads return a FileResponse and take nothing but isv_id and the token.
        /// </summary>
        Task<FileResponse> DownloadCustomerCsvTemplateAsync(Guid isv_id, CancellationToken cancellationToken);
        Task<FileResponse> DownloadLicenseCsvTemplateAsync(Guid isv_id, CancellationToken cancellationToken);

        // Data gathering
        Task<string> AddAnalyticalHeartbeatAsync(Guid isv_id, AnalyticalHeartbeatDto analyticalHeartbeat, CancellationToken cancellationToken);
        /// <summary>
        /// Each returned ConsumptionDto holds a Limitation_id and a nullable Transaction_id.
        /// RollbackConsumptionHeartbeatAsync takes that pair as a ConsumptionTransactionDto, so a
        /// rollback first copies the two values over and checks that Transaction_id has a value.
        /// </summary>
        Task<ICollection<ConsumptionDto>> AddConsumptionHeartbeatAsync(Guid isv_id, FullConsumptionHeartbeatDto consumptionHeartbeat, CancellationToken cancellationToken);
        Task<ConsumptionDto> RollbackConsumptionHeartbeatAsync(Guid isv_id, ConsumptionTransactionDto consumptionTransaction, CancellationToken cancellationToken);
        Task<string> AddUsageHeartbeatAsync(Guid isv_id, FullUsageHeartbeatDto usageHeartbeat, CancellationToken cancellationToken);
        Task<string> AddUsageHeartbeatByNameAsync(Guid isv_id, FullUsageHeartbeatByNameDto usageHeartbeat, CancellationToken cancellationToken);

        // Licenses
        Task<LicenseDto> AddLicenseAsync(Guid isv_id, LicenseDto license, CancellationToken cancellationToken);
        /// <summary>
        /// Four arguments before the token, with addTemplatePropertiesWhenMissing as a bool? ahead
        /// of the LicenseDto. This keeps it apart from the three-argument data-exchange
        /// UpdateLicenseAsync, which returns a Guid.
        /// </summary>
        Task<LicenseDto> UpdateLicenseAsync(Guid isv_id, bool? addTemplatePropertiesWhenMissing, LicenseDto license, CancellationToken cancellationToken);
        Task<LicenseDto> GetLicenseAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken);
        Task<LicenseDto> DeleteLicenseAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken);
        Task<LicenseDto> ToggleLicenseStateAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken);
        Task<ICollection<SessionDto>> GetOpenSessionsAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken);
        Task<LicenseLazyLoadDto> GetLicensesByFilterSettingsAsync(Guid isv_id, LicenseFilterDto filter, CancellationToken cancellationToken);
        Task<ICollection<LicenseDto>> GetLicensesByFilterAsync(Guid isv_id, LicenseFilterDto filter, CancellationToken cancellationToken);
        /// <summary>
        /// Every parameter between license_id and the token is nullable or an IEnumerable.
        /// descending and include_analytical_heartbeats are adjacent bool?, and page and page_size
        /// adjacent int?, so named arguments (descending: true, page: 2) keep a call from swapping
        /// them unnoticed.
        /// </summary>
        Task<ICollection<DeviceLicenseAssignmentDto>> GetLicenseAssignmentsAsync(Guid isv_id, Guid license_id, DevicesSortEnum? sort_option, bool? descending, bool? include_analytical_heartbeats, IEnumerable<string> operating_systems, IEnumerable<string> version_number, int? page, int? page_size, CancellationToken cancellationToken);
        Task<DeviceLicenseAssignmentDto> UpdateAssignmentAsync(Guid isv_id, Guid license_id, DeviceLicenseAssignmentDto assignment, CancellationToken cancellationToken);
        Task<DeviceLicenseAssignmentDto> GetAssignmentAsync(Guid isv_id, Guid license_id, Guid assignment_id, CancellationToken cancellationToken);
        Task<ICollection<DeviceLicenseAssignmentDto>> DeleteLicenseAssignmentAsync(Guid isv_id, Guid license_id, Guid assignment_id, CancellationToken cancellationToken);
        Task<ICollection<LicenseUserGroupDto>> GetLicenseUserGroupsAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken);
        Task<LicenseUserGroupDto> AddLicenseUserGroupAsync(Guid isv_id, Guid license_id, LicenseUserGroupDto user_group, CancellationToken cancellationToken);
        Task<LicenseUserGroupDto> UpdateLicenseUserGroupAsync(Guid isv_id, Guid license_id, LicenseUserGroupDto user_group, CancellationToken cancellationToken);
        /// <summary>
        /// user_group_id comes before license_id here, the reverse of the other user-group members.
        /// Both are Guids, so the wrong order still compiles.
        /// </summary>
        Task<LicenseUserGroupDto> DeleteLicenseUserGroupAsync(Guid isv_id, Guid user_group_id, Guid license_id, bool remove_users, CancellationToken cancellationToken);
        Task<ICollection<LicenseUserDto>> GetLicenseUsersAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken);
        /// <summary>
        /// AddLicenseUserAsync and UpdateLicenseUserAsync take license_id as a string, where the
        /// other license members take a Guid. Passing a Guid needs ToString(), whose default format
        /// is the 36-character hyphenated form.
        /// </summary>
        Task<LicenseUserDto> AddLicenseUserAsync(Guid isv_id, string license_id, LicenseUserDto licenseUser, CancellationToken cancellationToken);
        Task<LicenseUserDto> UpdateLicenseUserAsync(Guid isv_id, string license_id, LicenseUserDto licenseUser, CancellationToken cancellationToken);
        /// <summary>
        /// user_id is a string placed before the Guid license_id. The differing types make a swap a
        /// compile error here, unlike the Guid pairs elsewhere.
        /// </summary>
        Task<LicenseUserDto> DeleteLicenseUserAsync(Guid isv_id, string user_id, Guid license_id, CancellationToken cancellationToken);
        Task<ICollection<LicenseTypeDto>> GetLicenseTypesAsync(Guid isv_id, string name, CancellationToken cancellationToken);
        Task<LicenseTypeDto> AddLicenseTypeAsync(Guid isv_id, LicenseTypeDto type, CancellationToken cancellationToken);
        Task<LicenseTypeDto> UpdateLicenseTypeAsync(Guid isv_id, LicenseTypeDto type, CancellationToken cancellationToken);
        Task<LicenseTypeDto> RemoveLicenseTypeAsync(Guid isv_id, Guid type_id, Guid new_type_id, CancellationToken cancellationToken);
        Task<ICollection<ItemTagAssignmentDto>> GetLicenseTagAssignmentsAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken);
        /// <summary>
        /// Takes the whole collection of tag assignments and returns a collection, not a single
        /// item.
        /// </summary>
        Task<ICollection<ItemTagAssignmentDto>> UpdateLicenseTagAssignmentsAsync(Guid isv_id, Guid license_id, ICollection<ItemTagAssignmentDto> tagAssignments, CancellationToken cancellationToken);
        Task<ICollection<HistoryDto>> GetAllLicenseHistoryAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken);
        Task<HistoryDto> GetLicenseHistoryAsync(Guid isv_id, Guid license_id, Guid history_id, CancellationToken cancellationToken);
        /// <summary>
        /// user_id and client_id are adjacent strings, and date_from and date_to adjacent
        /// DateTimeOffset?, so both pairs can be swapped without a compile error. transaction_id
        /// and limitations narrow by Guid.
        /// </summary>
        Task<ConsumptionHeartbeatLazyLoadDto> GetConsumptionHeartbeatsAsync(Guid isv_id, Guid license_id, Guid? transaction_id, string user_id, string client_id, DateTimeOffset? date_from, DateTimeOffset? date_to, IEnumerable<Guid> limitations, CancellationToken cancellationToken);
        Task<ICollection<ConsumptionBalanceDto>> GetConsumptionBalanceAsync(Guid isv_id, Guid license_id, CancellationToken cancellationToken);
        Task ResetConsumptionBalanceAsync(Guid isv_id, Guid license_id, Guid limitation_id, CancellationToken cancellationToken);
        Task RecalculateConsumptionBalanceAsync(Guid isv_id, Guid license_id, Guid limitation_id, CancellationToken cancellationToken);

        // License bundles
        Task<ICollection<LicenseBundleDto>> GetLicenseBundlesAsync(Guid isv_id, Guid? customer_id, CancellationToken cancellationToken);
        Task<LicenseBundleDto> AddLicenseBundleAsync(Guid isv_id, LicenseBundleDto licenseBundle, CancellationToken cancellationToken);
        Task<LicenseBundleDto> UpdateLicenseBundleAsync(Guid isv_id, LicenseBundleDto licenseBundle, CancellationToken cancellationToken);
        Task<LicenseBundleDto> GetLicenseBundleAsync(Guid isv_id, Guid license_bundle_id, CancellationToken cancellationToken);
        Task<LicenseBundleDto> DeleteLicenseBundleAsync(Guid isv_id, Guid license_bundle_id, CancellationToken cancellationToken);

        // Lookup
        Task<Guid> LookupCustomerAsync(Guid isv_id, LookupCustomerDto lookupDto, CancellationToken cancellationToken);
        Task<ICollection<Guid>> LookupLicensesAsync(Guid isv_id, LookupDto lookupDto, CancellationToken cancellationToken);
        Task<Guid> LookupProductAsync(Guid isv_id, LookupProductDto lookupDto, CancellationToken cancellationToken);

        // Products
        Task<ICollection<ProductDto>> GetAllProductsAsync(Guid isv_id, string name, CancellationToken cancellationToken);
        Task<ProductDto> AddProductAsync(Guid isv_id, ProductDto productDto, CancellationToken cancellationToken);
        Task<ProductDto> UpdateProductAsync(Guid isv_id, ProductDto productDto, CancellationToken cancellationToken);
        Task<ProductDto> GetProductAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken);
        /// <summary>
        /// The deletes in this group all return a plain Task. The customer, license, bundle and
        /// template deletes return a DTO.
        /// </summary>
        Task DeleteProductAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken);
        Task<ProductDetailsDto> GetProductDetailsAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken);
        Task<ICollection<HistoryDto>> GetProductHistoryAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken);
        Task<FileResponse> ExportFullProductAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken);
        /// <summary>
        /// The counterpart of ExportFullProductAsync by type: the export yields a FileResponse,
        /// while the import takes a FileParameter and returns a FullProductDto.
        /// </summary>
        Task<FullProductDto> ImportProductFromFileAsync(Guid isv_id, FileParameter product, CancellationToken cancellationToken);
        Task<ICollection<FeatureDto>> GetAllFeaturesAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken);
        Task<FeatureDto> GetFeatureByIdAsync(Guid isv_id, Guid product_id, Guid feature_id, CancellationToken cancellationToken);
        Task<FeatureDto> AddFeatureAsync(Guid isv_id, Guid product_id, FeatureDto featureDto, CancellationToken cancellationToken);
        Task<FeatureDto> UpdateFeatureAsync(Guid isv_id, Guid product_id, FeatureDto featureDto, CancellationToken cancellationToken);
        Task DeleteFeatureAsync(Guid isv_id, Guid product_id, Guid feature_id, CancellationToken cancellationToken);
        Task<ICollection<LimitationDto>> GetAllLimitationsAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken);
        Task<LimitationDto> GetLimitationByIdAsync(Guid isv_id, Guid product_id, Guid limitation_id, CancellationToken cancellationToken);
        Task<LimitationDto> AddLimitationAsync(Guid isv_id, Guid product_id, LimitationDto limitationDto, CancellationToken cancellationToken);
        Task<LimitationDto> UpdateLimitationAsync(Guid isv_id, Guid product_id, LimitationDto limitationDto, CancellationToken cancellationToken);
        Task DeleteLimitationAsync(Guid isv_id, Guid product_id, Guid limitation_id, CancellationToken cancellationToken);
        Task<ICollection<ConstrainedVariableDto>> GetAllConstrainedVariablesAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken);
        Task<ConstrainedVariableDto> GetConstrainedVariableByIdAsync(Guid isv_id, Guid product_id, Guid variable_id, CancellationToken cancellationToken);
        Task<ConstrainedVariableDto> AddConstrainedVariableAsync(Guid isv_id, Guid product_id, ConstrainedVariableDto constrainedVariableDto, CancellationToken cancellationToken);
        Task<ConstrainedVariableDto> UpdateConstrainedVariableAsync(Guid isv_id, Guid product_id, ConstrainedVariableDto constrainedVariableDto, CancellationToken cancellationToken);
        Task DeleteConstrainedVariableAsync(Guid isv_id, Guid product_id, Guid variable_id, CancellationToken cancellationToken);
        Task<ICollection<VariableDto>> GetAllVariablesAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken);
        Task<VariableDto> AddVariableAsync(Guid isv_id, Guid product_id, VariableDto variableDto, CancellationToken cancellationToken);
        Task<ICollection<EmailTemplateDto>> GetAllEmailTemplatesAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken);
        Task<EmailTemplateDto> GetEmailTemplateByIdAsync(Guid isv_id, Guid product_id, Guid email_template_id, CancellationToken cancellationToken);
        Task<EmailTemplateDto> AddEmailTemplateAsync(Guid isv_id, Guid product_id, EmailTemplateDto emailTemplateDto, CancellationToken cancellationToken);
        Task<EmailTemplateDto> UpdateEmailTemplateAsync(Guid isv_id, Guid product_id, EmailTemplateDto emailTemplateDto, CancellationToken cancellationToken);
        Task DeleteEmailTemplateAsync(Guid isv_id, Guid product_id, Guid email_template_id, CancellationToken cancellationToken);
        Task<ICollection<AnalyticalFieldDto>> GetAllAnalyticalFieldsAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken);
        Task<AnalyticalFieldDto> GetAnalyticalFieldByIdAsync(Guid isv_id, Guid product_id, Guid analytical_field_id, CancellationToken cancellationToken);
        Task<AnalyticalFieldDto> AddAnalyticalFieldAsync(Guid isv_id, Guid product_id, AnalyticalFieldDto analyticalFieldDto, CancellationToken cancellationToken);
        Task<AnalyticalFieldDto> UpdateAnalyticalFieldAsync(Guid isv_id, Guid product_id, AnalyticalFieldDto analyticalFieldDto, CancellationToken cancellationToken);
        Task DeleteAnalyticalFieldAsync(Guid isv_id, Guid product_id, Guid analytical_field_id, CancellationToken cancellationToken);
        Task<ICollection<UsageModuleDto>> GetAllUsageModulesAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken);
        Task<UsageModuleDto> GetUsageModuleByIdAsync(Guid isv_id, Guid product_id, Guid usage_module_id, CancellationToken cancellationToken);
        Task<UsageModuleDto> AddUsageModuleAsync(Guid isv_id, Guid product_id, UsageModuleDto usageModuleDto, CancellationToken cancellationToken);
        Task<UsageModuleDto> UpdateUsageModuleAsync(Guid isv_id, Guid product_id, UsageModuleDto usageModuleDto, CancellationToken cancellationToken);
        Task DeleteUsageModuleAsync(Guid isv_id, Guid product_id, Guid usage_module_id, CancellationToken cancellationToken);
        Task<ICollection<UsageFeatureDto>> GetAllUsageFeaturesAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken);
        Task<UsageFeatureDto> GetUsageFeatureByIdAsync(Guid isv_id, Guid product_id, Guid usage_feature_id, CancellationToken cancellationToken);
        Task<UsageFeatureDto> AddUsageFeatureAsync(Guid isv_id, Guid product_id, UsageFeatureDto usageFeatureDto, CancellationToken cancellationToken);
        Task<UsageFeatureDto> UpdateUsageFeatureAsync(Guid isv_id, Guid product_id, UsageFeatureDto usageFeatureDto, CancellationToken cancellationToken);
        Task DeleteUsageFeatureAsync(Guid isv_id, Guid product_id, Guid usage_feature_id, CancellationToken cancellationToken);
        Task<ICollection<ProductSoftwareShipmentPropertyDto>> GetAllSoftwareShipmentPropertiesAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken);
        Task<ProductSoftwareShipmentPropertyDto> GetSoftwareShipmentPropertyByIdAsync(Guid isv_id, Guid product_id, Guid property_id, CancellationToken cancellationToken);
        /// <summary>
        /// defaultValue is a separate string argument placed before the property DTO, not a member
        /// of it.
        /// </summary>
        Task<ProductSoftwareShipmentPropertyDto> AddSoftwareShipmentPropertyAsync(Guid isv_id, Guid product_id, string defaultValue, ProductSoftwareShipmentPropertyDto propertyDto, CancellationToken cancellationToken);
        Task<ProductSoftwareShipmentPropertyDto> UpdateSoftwareShipmentPropertyAsync(Guid isv_id, Guid product_id, ProductSoftwareShipmentPropertyDto propertyDto, CancellationToken cancellationToken);
        Task DeleteSoftwareShipmentPropertyAsync(Guid isv_id, Guid product_id, Guid property_id, CancellationToken cancellationToken);
        Task<ICollection<SoftwareReleaseLimitationDto>> GetAllSoftwareReleaseLimitationsAsync(Guid isv_id, Guid product_id, CancellationToken cancellationToken);
        Task<SoftwareReleaseLimitationDto> GetSoftwareReleaseLimitationByIdAsync(Guid isv_id, Guid product_id, Guid software_release_limitation_id, CancellationToken cancellationToken);
        Task<SoftwareReleaseLimitationDto> AddSoftwareReleaseLimitationAsync(Guid isv_id, Guid product_id, SoftwareReleaseLimitationDto softwareReleaseLimitationDto, CancellationToken cancellationToken);
        Task<SoftwareReleaseLimitationDto> UpdateSoftwareReleaseLimitationAsync(Guid isv_id, Guid product_id, SoftwareReleaseLimitationDto softwareReleaseLimitationDto, CancellationToken cancellationToken);
        /// <summary>
        /// software_release_limitation_id and new_software_release_limitation_id are two Guids in a
        /// row, so named arguments guard against swapping them.
        /// </summary>
        Task DeleteSoftwareReleaseLimitationAsync(Guid isv_id, Guid product_id, Guid software_release_limitation_id, Guid new_software_release_limitation_id, CancellationToken cancellationToken);
        /// <summary>
        /// Shipments sit under a software release limitation. Each of their five members needs
        /// product_id and software_release_limitation_id before any shipment id.
        /// </summary>
        Task<ICollection<SoftwareShipmentDto>> GetAllSoftwareShipmentsAsync(Guid isv_id, Guid product_id, Guid software_release_limitation_id, CancellationToken cancellationToken);
        Task<SoftwareShipmentDto> GetSoftwareShipmentByIdAsync(Guid isv_id, Guid product_id, Guid software_release_limitation_id, Guid software_shipment_id, CancellationToken cancellationToken);
        Task<SoftwareShipmentDto> AddSoftwareShipmentAsync(Guid isv_id, Guid product_id, Guid software_release_limitation_id, SoftwareShipmentDto softwareShipmentDto, CancellationToken cancellationToken);
        Task<SoftwareShipmentDto> UpdateSoftwareShipmentAsync(Guid isv_id, Guid product_id, Guid software_release_limitation_id, SoftwareShipmentDto softwareShipmentDto, CancellationToken cancellationToken);
        Task DeleteSoftwareShipmentAsync(Guid isv_id, Guid product_id, Guid software_release_limitation_id, Guid software_shipment_id, CancellationToken cancellationToken);

        // Templates
        Task<ICollection<TemplateDto>> GetAllTemplatesAsync(Guid isv_id, Guid product_id, string name, CancellationToken cancellationToken);
        Task<TemplateDto> AddTemplateAsync(Guid isv_id, TemplateDto template, CancellationToken cancellationToken);
        Task<TemplateDto> UpdateTemplateAsync(Guid isv_id, TemplateDto template, CancellationToken cancellationToken);
        Task<TemplateDto> GetTemplateAsync(Guid isv_id, Guid template_id, CancellationToken cancellationToken);
        /// <summary>
        /// template_id and new_template_id are both Guids, so a swapped call compiles and targets
        /// the other template.
        /// </summary>
        Task<TemplateDto> DeleteTemplateAsync(Guid isv_id, Guid template_id, Guid new_template_id, CancellationToken cancellationToken);
        Task<TemplateDto> CloneTemplateAsync(Guid isv_id, Guid template_id, CancellationToken cancellationToken);
        Task<ICollection<HistoryDto>> GetTemplateHistoryAsync(Guid isv_id, Guid template_id, CancellationToken cancellationToken);

        // Provisioning: ProcessResponseAsync keeps the answers of activations, heartbeats and session/open
        Task<LicenseInfoDto> ActivateLicenseAsync(Guid isv_id, ActivateClientDto activateClient, CancellationToken cancellationToken);
        Task<LicenseInfoDto> AddHeartbeatAsync(Guid isv_id, AddHeartbeatDto heartbeat, CancellationToken cancellationToken);
        /// <summary>
        /// Returns LicenseDto items, not the LicenseInfoDto that activation and heartbeats return,
        /// so the two results don't share members such as Is_license_valid.
        /// </summary>
        Task<ICollection<LicenseDto>> GetLicensesByUserAsync(Guid isv_id, GetLicensesByUserDto licensesByUser, CancellationToken cancellationToken);
        /// <summary>
        /// OpenSessionAsync and CloseSessionAsync take the same SessionRequestDto. Open answers
        /// with a SessionStatusDto and close with a string, so a caller can reuse one request
        /// object for both calls.
        /// </summary>
        Task<SessionStatusDto> OpenSessionAsync(Guid isv_id, SessionRequestDto sessionRequest, CancellationToken cancellationToken);
        Task<string> CloseSessionAsync(Guid isv_id, SessionRequestDto sessionRequest, CancellationToken cancellationToken);
    }
}
