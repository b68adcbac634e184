namespace Nortaro.Client
{
    /// <summary>
    /// describe of software release shipment
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class SoftwareShipmentDto 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("product_id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Product_id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("version_number", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Version_number { get; set; }
    
        [Newtonsoft.Json.JsonProperty("description", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Description { get; set; }
    
        [Newtonsoft.Json.JsonProperty("download_link", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Download_link { get; set; }
    
        [Newtonsoft.Json.JsonProperty("properties", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<SoftwareShipmentPropertyDto>? Properties { get; set; }
    
        [Newtonsoft.Json.JsonProperty("software_release_limitation_id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Software_release_limitation_id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("is_latest", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_latest { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("created_date_utc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? Created_date_utc { get; set; }
    
        [Newtonsoft.Json.JsonProperty("modified_date_utc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? Modified_date_utc { get; set; }
    
        [Newtonsoft.Json.JsonProperty("last_modified_by", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Last_modified_by { get; set; }
    
    }

    /// <summary>
    /// describe of software release shipment properties
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class SoftwareShipmentPropertyDto 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("value", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Value { get; set; }
    
        [Newtonsoft.Json.JsonProperty("software_shipment_id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Software_shipment_id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("product_software_shipment_property_id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Product_software_shipment_property_id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("product_software_shipment_property_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Product_software_shipment_property_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("created_date_utc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? Created_date_utc { get; set; }
    
        [Newtonsoft.Json.JsonProperty("modified_date_utc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? Modified_date_utc { get; set; }
    
        [Newtonsoft.Json.JsonProperty("last_modified_by", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Last_modified_by { get; set; }
    
    }

    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class SubscriptionPlanDto 
    {
        [Newtonsoft.Json.JsonProperty("expiration_date_utc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? Expiration_date_utc { get; set; }
    
        [Newtonsoft.Json.JsonProperty("expiration_mode", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ExpirationMode? Expiration_mode { get; set; }
    
        [Newtonsoft.Json.JsonProperty("valid_days_count", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Valid_days_count { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("trial_days_count", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Trial_days_count { get; set; } = default!;
    
    }

    /// <summary>
    /// describe a complete relation of a tag
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class TagAssignmentDto 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("tag_id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Tag_id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("customer_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? Customer_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("license_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? License_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("assignment_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? Assignment_id { get; set; }
    
    }

    /// <summary>
    /// describe a constrained license property value
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class TemplateConstrainedVariableDto 
    {
        [Newtonsoft.Json.JsonProperty("template_id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Template_id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("variable_id", Required = Newtonsoft.Json.Required.Always)]
        public System.Guid Variable_id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("variable_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Variable_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_adjustable", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_adjustable { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("is_hidden", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_hidden { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("is_customer_portal_hidden", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_customer_portal_hidden { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("values", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<string>? Values { get; set; }
    
    }

    /// <summary>
    /// describe a template
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class TemplateDto 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.Always)]
        public System.Guid Id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("product_id", Required = Newtonsoft.Json.Required.Always)]
        public System.Guid Product_id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("product_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Product_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("name", Required = Newtonsoft.Json.Required.Always)]
        public string Name { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("description", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Description { get; set; }
    
        [Newtonsoft.Json.JsonProperty("short_description", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Short_description { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_active", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_active { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("token_limit", Required = Newtonsoft.Json.Required.Always)]
        public int Token_limit { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("goodwill_token_limit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Goodwill_token_limit { get; set; }
    
        [Newtonsoft.Json.JsonProperty("floating_token_limit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Floating_token_limit { get; set; }
    
        [Newtonsoft.Json.JsonProperty("enforce_floating_limit", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Enforce_floating_limit { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("user_limit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? User_limit { get; set; }
    
        [Newtonsoft.Json.JsonProperty("license_type_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? License_type_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("license_type", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public LicenseTypeDto? License_type { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_software_release_limitation_adjustable", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_software_release_limitation_adjustable { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("software_release_limitation_id", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid? Software_release_limitation_id { get; set; }
    
        [Newtonsoft.Json.JsonProperty("allows_invalid_software_release", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Allows_invalid_software_release { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("is_expiration_mode_adjustable", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_expiration_mode_adjustable { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("is_expiration_hidden", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_expiration_hidden { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("expiration_mode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ExpirationMode Expiration_mode { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("expiration_date_utc", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset Expiration_date_utc { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("valid_days_count", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Valid_days_count { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("trial_days_count", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Trial_days_count { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("heartbeat_mode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public HeartBeatMode Heartbeat_mode { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("heartbeat_period", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Heartbeat_period { get; set; }
    
        [Newtonsoft.Json.JsonProperty("free_ride", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Free_ride { get; set; }
    
        [Newtonsoft.Json.JsonProperty("client_type", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ClientType Client_type { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("activation_upon_license_creation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ActivationUponLicenseCreation? Activation_upon_license_creation { get; set; }
    
        [Newtonsoft.Json.JsonProperty("token_ui_mode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public TokenUiMode Token_ui_mode { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("features", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<TemplateFeatureDto>? Features { get; set; }
    
        [Newtonsoft.Json.JsonProperty("limitations", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<TemplateLimitationDto>? Limitations { get; set; }
    
        [Newtonsoft.Json.JsonProperty("variables", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<TemplateVariableDto>? Variables { get; set; }
    
        [Newtonsoft.Json.JsonProperty("constrained_variables", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<TemplateConstrainedVariableDto>? Constrained_variables { get; set; }
    
        [Newtonsoft.Json.JsonProperty("provisioning_mode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ProvisioningMode Provisioning_mode { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("session_period", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Session_period { get; set; }
    
        [Newtonsoft.Json.JsonProperty("max_floating_sessions_with_same_client_id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int Max_floating_sessions_with_same_client_id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("is_temporary", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_temporary { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("has_strict_heartbeats", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Has_strict_heartbeats { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("created_date_utc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? Created_date_utc { get; set; }
    
        [Newtonsoft.Json.JsonProperty("modified_date_utc", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset? Modified_date_utc { get; set; }
    
        [Newtonsoft.Json.JsonProperty("last_modified_by", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Last_modified_by { get; set; }
    
        [Newtonsoft.Json.JsonProperty("software_release_limitation", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public SoftwareReleaseLimitationDto? Software_release_limitation { get; set; }
    
        [Newtonsoft.Json.JsonProperty("supports_license_user_groups", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Supports_license_user_groups { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("heartbeat_sampling_rate", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Heartbeat_sampling_rate { get; set; }
    
    }

    /// <summary>
    /// describe a license feature value
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class TemplateFeatureDto 
    {
        [Newtonsoft.Json.JsonProperty("template_id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Template_id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("feature_id", Required = Newtonsoft.Json.Required.Always)]
        public System.Guid Feature_id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("feature_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Feature_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_adjustable", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_adjustable { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("is_active", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_active { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("is_hidden", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_hidden { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("is_customer_portal_hidden", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_customer_portal_hidden { get; set; } = default!;
    
    }

    /// <summary>
    /// describe a template limitation alert
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class TemplateLimitationAlertDto 
    {
        [Newtonsoft.Json.JsonProperty("id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("is_active", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_active { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("alert_percentage", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Alert_percentage { get; set; }
    
        [Newtonsoft.Json.JsonProperty("template_limitation_id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Template_limitation_id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("email_template_id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Email_template_id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("email_template", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public EmailTemplateDto? Email_template { get; set; }
    
        [Newtonsoft.Json.JsonProperty("created_date_utc", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.DateTimeOffset Created_date_utc { get; set; } = default!;
    
    }

    /// <summary>
    /// describe a license limitation value
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("NJsonSchema", "14.6.3.0 (NJsonSchema v11.5.2.0 (Newtonsoft.Json v13.0.0.0))")]
    public class TemplateLimitationDto 
    {
        [Newtonsoft.Json.JsonProperty("template_id", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Guid Template_id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("limitation_id", Required = Newtonsoft.Json.Required.Always)]
        public System.Guid Limitation_id { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("limitation_name", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public string? Limitation_name { get; set; }
    
        [Newtonsoft.Json.JsonProperty("is_adjustable", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_adjustable { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("limit", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Limit { get; set; }
    
        [Newtonsoft.Json.JsonProperty("consumption_reset_mode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ConsumptionResetPeriod Consumption_reset_mode { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("consumption_reset_period_days", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public int? Consumption_reset_period_days { get; set; }
    
        [Newtonsoft.Json.JsonProperty("goodwill", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public decimal? Goodwill { get; set; }
    
        [Newtonsoft.Json.JsonProperty("enforce_limit", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Enforce_limit { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("user_provisioning", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool User_provisioning { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("consumption_balance_mode", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public ConsumptionBalanceMode Consumption_balance_mode { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("is_hidden", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_hidden { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("is_customer_portal_hidden", Required = Newtonsoft.Json.Required.DisallowNull, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public bool Is_customer_portal_hidden { get; set; } = default!;
    
        [Newtonsoft.Json.JsonProperty("alerts", Required = Newtonsoft.Json.Required.Default, NullValueHandling = Newtonsoft.Json.NullValueHandling.Ignore)]
        public System.Collections.Generic.ICollection<TemplateLimitationAlertDto>? Alerts { get; set; }
    
    }

}
