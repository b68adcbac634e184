/*
 * Carries the request and response bodies of the license server's REST interface between callers
 * and the IApiProxiesV2 operations, plus placeholder classes and enums that those signatures name.
 * A caller fills a request DTO and passes it to an operation; the proxy hands back response DTOs
 * that Newtonsoft.Json has filled through the JsonProperty names. Only null members are dropped
 * from a body. Value-type members such as Guid, bool, int and non-nullable enums can't be null, so
 * they are always written, holding their default when unset. On reading, a missing nullable member
 * stays null and a missing value-type member keeps its default.
 */
namespace Nortaro.Client
{
    using System;
    using System.Collections.Generic;
    using Newtonsoft.Json;

    // The DTOs of the REST interface that GeneratedClient_V2.cs and NortaroApiClient.g.cs don't
    // hold, with the members this library and its callers use. JSON names follow those files:
    // the lower-case C# name, camel case where the C# name has no underscore. Nulls are not sent.

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ActivateClientDto
    {
        /// <summary>
        /// ActivateClientDto is the body of ActivateLicenseAsync. Product_id is a Guid, not a
        /// Guid?, so a body built without setting it still carries product_id with the type's
        /// default instead of leaving it out. Of the four members, only the three strings can drop
        /// out of the JSON.
        /// </summary>
        [JsonProperty("product_id")]
        public Guid Product_id { get; set; }

        [JsonProperty("license_key")]
        public string License_key { get; set; }

        [JsonProperty("client_id")]
        public string Client_id { get; set; }

        [JsonProperty("software_version")]
        public string Software_version { get; set; }
    }

    /// <summary>
    /// Body of AddHeartbeatAsync. Token_key and Product_id are non-nullable here, but
    /// LicenseInfoDto.Token_key is a Guid?. A heartbeat built from an activation answer therefore
    /// needs Token_key.Value, and that throws InvalidOperationException when the answer held no
    /// token.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class AddHeartbeatDto
    {
        [JsonProperty("product_id")]
        public Guid Product_id { get; set; }

        [JsonProperty("token_key")]
        public Guid Token_key { get; set; }

        [JsonProperty("client_id")]
        public string Client_id { get; set; }

        [JsonProperty("user_id")]
        public string User_id { get; set; }

        [JsonProperty("software_version")]
        public string Software_version { get; set; }

        [JsonProperty("operating_system")]
        public string Operating_system { get; set; }
    }

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class GetLicensesByUserDto
    {
        [JsonProperty("product_id")]
        public Guid Product_id { get; set; }

        [JsonProperty("user_id")]
        public string User_id { get; set; }

        /// <summary>
        /// A plain bool, so active_licenses_only is always in the body and is written as false when
        /// the caller leaves it unset.
        /// </summary>
        [JsonProperty("active_licenses_only")]
        public bool Active_licenses_only { get; set; }
    }

    /// <summary>
    /// The answer type of ActivateLicenseAsync and AddHeartbeatAsync, and the payload that
    /// GetOfflineLicense wraps in an ApiResponse. If the JSON lacks a nullable member (Token_key,
    /// the three dates, the three periods), it reads as null. Product_id, Template_id,
    /// Provisioning_mode and the four Is_ flags fall back to their defaults instead; for example, a
    /// body without is_license_valid yields Is_license_valid == false.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class LicenseInfoDto
    {
        [JsonProperty("license_key")]
        public string License_key { get; set; }

        [JsonProperty("license_name")]
        public string License_name { get; set; }

        [JsonProperty("legacy_license_key")]
        public string Legacy_license_key { get; set; }

        [JsonProperty("token_key")]
        public Guid? Token_key { get; set; }

        [JsonProperty("customer")]
        public CustomerAccountDto Customer { get; set; }

        [JsonProperty("license_type")]
        public LicenseTypeDto License_type { get; set; }

        [JsonProperty("client_id")]
        public string Client_id { get; set; }

        [JsonProperty("product_id")]
        public Guid Product_id { get; set; }

        [JsonProperty("product_name")]
        public string Product_name { get; set; }

        [JsonProperty("template_id")]
        public Guid Template_id { get; set; }

        [JsonProperty("template_name")]
        public string Template_name { get; set; }

        [JsonProperty("provisioning_mode")]
        public ProvisioningMode Provisioning_mode { get; set; }

        [JsonProperty("created_date_utc")]
        public DateTimeOffset? Created_date_utc { get; set; }

        [JsonProperty("start_date_utc")]
        public DateTimeOffset? Start_date_utc { get; set; }

        [JsonProperty("expiration_date_utc")]
        public DateTimeOffset? Expiration_date_utc { get; set; }

        [JsonProperty("is_license_active")]
        public bool Is_license_active { get; set; }

        [JsonProperty("is_license_expired")]
        public bool Is_license_expired { get; set; }

        [JsonProperty("is_license_valid")]
        public bool Is_license_valid { get; set; }

        [JsonProperty("is_temporary")]
        public bool Is_temporary { get; set; }

        [JsonProperty("software_release_limitation")]
        public SoftwareReleaseLimitationDto Software_release_limitation { get; set; }

        /// <summary>
        /// Session_period, Heartbeat_period and Freeride are nullable ints. A null means the JSON
        /// carried no value, which a caller can tell apart from an explicit 0.
        /// </summary>
        [JsonProperty("session_period")]
        public int? Session_period { get; set; }

        [JsonProperty("heartbeat_period")]
        public int? Heartbeat_period { get; set; }

        [JsonProperty("freeride")]
        public int? Freeride { get; set; }

        /// <summary>
        /// Each collection stays null when its key is absent from the JSON, while an empty JSON
        /// array gives an empty collection. Code that loops over Features, Limitations, Variables,
        /// Constrained_variables or License_users needs a null check first.
        /// </summary>
        [JsonProperty("features")]
        public ICollection<ProvisioningFeatureDto> Features { get; set; }

        [JsonProperty("limitations")]
        public ICollection<ProvisioningLimitationDto> Limitations { get; set; }

        [JsonProperty("variables")]
        public ICollection<ProvisioningVariableDto> Variables { get; set; }

        /// <summary>
        /// Each item's Value is itself a list of strings (see ProvisioningConstrainedVariableDto),
        /// unlike ProvisioningVariableDto, whose Value is a single string.
        /// </summary>
        [JsonProperty("constrained_variables")]
        public ICollection<ProvisioningConstrainedVariableDto> Constrained_variables { get; set; }

        [JsonProperty("license_users")]
        public ICollection<LicenseUserDto> License_users { get; set; }
    }

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class CustomerAccountDto
    {
        [JsonProperty("customer_id")]
        public Guid Customer_id { get; set; }

        [JsonProperty("customer_number")]
        public string Customer_number { get; set; }

        [JsonProperty("company_name")]
        public string Company_name { get; set; }
    }

    /// <summary>
    /// The same type appears inside LicenseInfoDto and as the body and result of the
    /// software-release-limitation operations of IApiProxiesV2. Adding, renaming or retyping a
    /// member here changes both uses at once.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class SoftwareReleaseLimitationDto
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("product_id")]
        public Guid Product_id { get; set; }

        [JsonProperty("software_release")]
        public string Software_release { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }
    }

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ProvisioningFeatureDto
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("is_active")]
        public bool Is_active { get; set; }

        [JsonProperty("expiration_date_utc")]
        public DateTimeOffset? Expiration_date_utc { get; set; }
    }

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ProvisioningLimitationDto
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("value")]
        public int? Value { get; set; }

        /// <summary>
        /// Nullable like Value and Consumption_reset_period_days, so an absent mode reads as null
        /// and not as the enum's zero value.
        /// </summary>
        [JsonProperty("consumption_reset_mode")]
        public ConsumptionResetPeriod? Consumption_reset_mode { get; set; }

        [JsonProperty("consumption_reset_period_days")]
        public int? Consumption_reset_period_days { get; set; }
    }

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ProvisioningVariableDto
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        [JsonProperty("value")]
        public string Value { get; set; }
    }

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ProvisioningConstrainedVariableDto
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("name")]
        public string Name { get; set; }

        [JsonProperty("description")]
        public string Description { get; set; }

        /// <summary>
        /// A Guid?, unlike Id, so a constrained variable sent without a list leaves the key out of
        /// the JSON, and one read without it yields null.
        /// </summary>
        [JsonProperty("customListId")]
        public Guid? CustomListId { get; set; }

        /// <summary>
        /// A collection of strings, null when the key is missing; an empty JSON array gives an
        /// empty collection instead.
        /// </summary>
        [JsonProperty("value")]
        public ICollection<string> Value { get; set; }
    }

    /// <summary>
    /// The body and result of AddLicenseAsync (the LicenseDto overload), UpdateLicenseAsync (the
    /// LicenseDto overload), GetLicenseAsync and DeleteLicenseAsync, and the item type of
    /// GetLicensesByUserAsync. Template, License_type and the three collections are left out of a
    /// request body while null. Id is a Guid and is always written.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class LicenseDto
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }

        [JsonProperty("prioritized_software_release")]
        public string Prioritized_software_release { get; set; }

        [JsonProperty("template")]
        public TemplateDto Template { get; set; }

        [JsonProperty("license_type")]
        public LicenseTypeDto License_type { get; set; }

        [JsonProperty("license_features")]
        public ICollection<LicenseFeatureDto> License_features { get; set; }

        [JsonProperty("license_limitations")]
        public ICollection<LicenseLimitationDto> License_limitations { get; set; }

        [JsonProperty("license_users")]
        public ICollection<LicenseUserDto> License_users { get; set; }
    }

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class LicenseFeatureDto
    {
        [JsonProperty("feature_name")]
        public string Feature_name { get; set; }

        [JsonProperty("is_active")]
        public bool Is_active { get; set; }
    }

    /// <summary>
    /// Activated is a plain bool and Token_key a plain Guid, so a body sent to
    /// UpdateAssignmentAsync always carries both. Copying an assignment read from
    /// GetAssignmentAsync and changing one member keeps the other values as they were read, whereas
    /// a freshly built instance sends false and the default Guid.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class DeviceLicenseAssignmentDto
    {
        [JsonProperty("client_id")]
        public string Client_id { get; set; }

        [JsonProperty("activated")]
        public bool Activated { get; set; }

        [JsonProperty("token_key")]
        public Guid Token_key { get; set; }
    }

    /// <summary>
    /// Unlike its neighbours, this class has no JsonObject attribute; ConsumptionTransactionDto and
    /// SessionDto have none either. All three hold only Guid and int members, which are never null,
    /// so their JSON comes out the same either way.
    /// </summary>
    public class ConsumptionBalanceDto
    {
        [JsonProperty("limitation_id")]
        public Guid Limitation_id { get; set; }

        [JsonProperty("remaining")]
        public int Remaining { get; set; }
    }

    /// <summary>
    /// Items of the list that AddConsumptionHeartbeatAsync returns, and the result of
    /// RollbackConsumptionHeartbeatAsync. Transaction_id is nullable here and is dropped from
    /// output while null.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ConsumptionDto
    {
        [JsonProperty("limitation_id")]
        public Guid Limitation_id { get; set; }

        [JsonProperty("transaction_id")]
        public Guid? Transaction_id { get; set; }
    }

    public class ConsumptionTransactionDto
    {
        /// <summary>
        /// Must hold a value, being a plain Guid. Filling it from a ConsumptionDto takes
        /// ConsumptionDto.Transaction_id.Value, which throws InvalidOperationException when that
        /// Transaction_id is null.
        /// </summary>
        [JsonProperty("limitation_id")]
        public Guid Limitation_id { get; set; }

        [JsonProperty("transaction_id")]
        public Guid Transaction_id { get; set; }
    }

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class FullConsumptionHeartbeatDto
    {
        [JsonProperty("client_id")]
        public string Client_id { get; set; }

        [JsonProperty("token_key")]
        public Guid Token_key { get; set; }

        /// <summary>
        /// One Client_id and Token_key pair for the whole batch, followed by entries that each name
        /// a limitation, a user and an int value. Each entry's Value is always written, as 0 when
        /// unset.
        /// </summary>
        [JsonProperty("consumption_heartbeat")]
        public ICollection<ConsumptionHeartbeatValueDto> Consumption_heartbeat { get; set; }
    }

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class ConsumptionHeartbeatValueDto
    {
        [JsonProperty("limitation_id")]
        public Guid Limitation_id { get; set; }

        [JsonProperty("user_id")]
        public string User_id { get; set; }

        [JsonProperty("value")]
        public int Value { get; set; }
    }

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class FullUsageHeartbeatDto
    {
        /// <summary>
        /// Holds only the list of timestamps; unlike FullUsageHeartbeatByNameDto, it names no
        /// product, token, client or user.
        /// </summary>
        [JsonProperty("usage_heartbeat")]
        public ICollection<UsageHeartbeatValueDto> Usage_heartbeat { get; set; }
    }

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class UsageHeartbeatValueDto
    {
        /// <summary>
        /// When this is null, the entry is still sent but as an empty JSON object {}, because only
        /// the null member is dropped, not the item.
        /// </summary>
        [JsonProperty("timestamp_utc")]
        public DateTimeOffset? Timestamp_utc { get; set; }
    }

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class FullUsageHeartbeatByNameDto
    {
        [JsonProperty("product_id")]
        public Guid Product_id { get; set; }

        [JsonProperty("token_key")]
        public Guid Token_key { get; set; }

        [JsonProperty("client_id")]
        public string Client_id { get; set; }

        [JsonProperty("user_id")]
        public string User_id { get; set; }

        /// <summary>
        /// A plain bool, so the flag is always in the body and is false unless the caller sets it.
        /// </summary>
        [JsonProperty("create_usage_feature_if_not_exists")]
        public bool Create_usage_feature_if_not_exists { get; set; }

        [JsonProperty("usage_heartbeat")]
        public ICollection<UsageFeatureNameDto> Usage_heartbeat { get; set; }
    }

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class UsageFeatureNameDto
    {
        [JsonProperty("usage_feature_name")]
        public string Usage_feature_name { get; set; }

        [JsonProperty("timestamp_utc")]
        public DateTimeOffset? Timestamp_utc { get; set; }

        /// <summary>
        /// A plain int, written as 0 when unset; Usage_feature_name and Timestamp_utc drop out when
        /// null.
        /// </summary>
        [JsonProperty("value")]
        public int Value { get; set; }
    }

    /// <summary>
    /// OpenSessionAsync and CloseSessionAsync both take this type, and TryGetSessionStatus hands
    /// one back as its first out value. Checkout_period is an int and is written as 0 when not set;
    /// License_id and Session_id likewise always appear.
    /// </summary>
    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class SessionRequestDto
    {
        [JsonProperty("license_id")]
        public Guid License_id { get; set; }

        [JsonProperty("session_id")]
        public Guid Session_id { get; set; }

        [JsonProperty("client_id")]
        public string Client_id { get; set; }

        [JsonProperty("user_id")]
        public string User_id { get; set; }

        [JsonProperty("checkout_period")]
        public int Checkout_period { get; set; }
    }

    [JsonObject(ItemNullValueHandling = NullValueHandling.Ignore)]
    public class SessionStatusDto
    {
        [JsonProperty("is_session_valid")]
        public bool Is_session_valid { get; set; }

        /// <summary>
        /// Nullable, so a status read without session_modified_date leaves it null, while
        /// Is_session_valid falls back to false.
        /// </summary>
        [JsonProperty("session_modified_date")]
        public DateTimeOffset? Session_modified_date { get; set; }
    }

    public class SessionDto
    {
        /// <summary>
        /// Item type of GetOpenSessionsAsync; its Session_id has the same type as
        /// SessionRequestDto.Session_id and can be copied across directly.
        /// </summary>
        [JsonProperty("session_id")]
        public Guid Session_id { get; set; }
    }

    // DTOs that the calls pass on as they are.
    public class AnalyticalFieldDto { }
    public class AnalyticalHeartbeatDto { }
    public class ConstrainedVariableDto { }
    public class ConsumptionHeartbeatLazyLoadDto { }
    public class CustomListDto { }
    public class CustomerContactDto { }
    public class CustomerDto { }
    public class CustomerFilterDto { }
    public class CustomerLazyLoadDto { }
    public class CustomerLightDto { }
    public class CustomerTypeDto { }
    public class DataExchangeAddCustomerDto { }
    public class DataExchangeAddLicenseDto { }
    public class DataExchangeAddOrUpdateCustomerContactDto { }
    public class DataExchangeUpdateCustomerDto { }
    public class DataExchangeUpdateLicenseDto { }
    public class EmailTemplateDto { }
    public class FeatureDto { }
    public class FullProductDto { }
    public class HistoryDto { }
    public class ImportResultDto { }
    public class ItemTagAssignmentDto { }
    public class LicenseBundleDto { }
    public class LicenseFilterDto { }
    public class LicenseImportByDetailsDto { }
    public class LicenseImportByDetailsPatchDto { }
    public class LicenseImportByDetailsPutDto { }
    public class LookupDto { }
    public class LookupProductDto { }
    public class MigrateDatabaseInfoDto { }
    public class ProductDetailsDto { }
    public class ProductDto { }
    public class ProductSoftwareShipmentPropertyDto { }
    public class TemplateVariableDto { }
    public class UsageFeatureDto { }
    public class UsageModuleDto { }
    public class ValidateAssignmentsDto { }
    public class VariableDto { }

    // Sent and read as their numbers; no value is named in this library.
    public enum ActivationUponLicenseCreation { }
    public enum ClientType { }
    public enum ConsumptionBalanceMode { }
    /// <summary>
    /// Used as ConsumptionResetPeriod? in ProvisioningLimitationDto, so its null stands for an
    /// absent mode, separate from any number.
    /// </summary>
    public enum ConsumptionResetPeriod { }
    public enum DateValidity { }
    /// <summary>
    /// Passed as DevicesSortEnum? to GetLicenseAssignmentsAsync. Because the type names no value,
    /// an argument is made by casting a number, for example (DevicesSortEnum)1, or left null.
    /// </summary>
    public enum DevicesSortEnum { }
    public enum ExpirationMode { }
    public enum HeartBeatMode { }
    public enum OfflineLicensing { }
    public enum PrioritizedKeyMode { }
    /// <summary>
    /// Used non-nullable in LicenseInfoDto.Provisioning_mode. A JSON 2 becomes (ProvisioningMode)2,
    /// which equals that cast and prints as "2" from ToString, since no name exists to print; a
    /// missing key leaves the zero value.
    /// </summary>
    public enum ProvisioningMode { }
    public enum TokenUiMode { }
}
