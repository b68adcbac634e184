/*
 * Maps the XML of offline license and activation files onto classes for XmlSerializer.
 * LicenseXmlDto is the root element license, with a nested customer element and wrapped lists of
 * features, limitations, variables, constrained variables and license users. ActivationDto is a
 * separate root element, activation. Element names come from the XmlElement, XmlArray and
 * XmlArrayItem attributes, so renaming a property leaves the file format unchanged, while changing
 * an attribute's name stops existing files from reading into that property.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Nortaro.Client.Xml
{
    /// <summary>
    /// XML shape of an offline license file, read by NortaroClientV2.ReadLicenseFile. The Signature
    /// element that signs the file is not part of it.
    /// </summary>
    [XmlRoot("license")]
    public class LicenseXmlDto
    {
        /// <summary>
        /// IsNullable = true makes the serializer write a null value as an element marked xsi:nil
        /// instead of leaving the element out.
        /// </summary>
        [XmlElement("license_key", IsNullable = true)]
        public string LicenseKey { get; set; }

        [XmlElement("license_name", IsNullable = true)]
        public string LicenseName { get; set; }

        [XmlElement("legacy_license_key", IsNullable = true)]
        public string LegacyLicenseKey { get; set; }

        [XmlElement("customer")]
        public CustomerXmlDto Customer { get; set; }

        /// <summary>
        /// Guid elements are not nullable: a missing license_type_id leaves Guid.Empty, and text
        /// that is not a Guid makes deserialization throw.
        /// </summary>
        [XmlElement("license_type_id")]
        public Guid LicenseTypeId { get; set; }

        [XmlElement("license_type_name", IsNullable = true)]
        public string LicenseTypeName { get; set; }

        [XmlElement("client_id", IsNullable = true)]
        public string Client_id { get; set; }

        [XmlElement("product_id")]
        public Guid ProductId { get; set; }

        [XmlElement("product_name", IsNullable = true)]
        public string ProductName { get; set; }

        [XmlElement("template_id")]
        public Guid TemplateId { get; set; }

        [XmlElement("template_name", IsNullable = true)]
        public string TemplateName { get; set; }

        [XmlElement("provisioning_mode")]
        public int ProvisioningMode { get; set; }

        /// <summary>
        /// Nullable dates stay null when the element is absent; present text must be an XML
        /// dateTime.
        /// </summary>
        [XmlElement("start_date_utc")]
        public DateTime? StartDateUtc { get; set; }

        [XmlElement("expiration_date_utc")]
        public DateTime? ExpirationDateUtc { get; set; }

        /// <summary>
        /// A missing is_temporary element reads as false.
        /// </summary>
        [XmlElement("is_temporary")]
        public bool IsTemporary { get; set; }

        [XmlElement("software_release_limitation")]
        public SoftwareReleaseLimitationXmlDto SoftwareReleaseLimitation { get; set; }

        /// <summary>
        /// The period and freeride values are nullable ints, so absent elements stay null rather
        /// than becoming zero.
        /// </summary>
        [XmlElement("session_period")]
        public int? SessionPeriod { get; set; }

        [XmlElement("heartbeat_period")]
        public int? HeartBeatPeriod { get; set; }

        [XmlElement("freeride")]
        public int? FreeRide { get; set; }

        /// <summary>
        /// The lists start empty, so a file without a features element still yields an empty list
        /// rather than null.
        /// </summary>
        [XmlArray("features"), XmlArrayItem("feature")]
        public List<ProvisioningFeatureXmlDto> Features { get; set; } = new List<ProvisioningFeatureXmlDto>();

        [XmlArray("limitations"), XmlArrayItem("limitation")]
        public List<ProvisioningLimitationXmlDto> Limitations { get; set; } = new List<ProvisioningLimitationXmlDto>();

        [XmlArray("variables"), XmlArrayItem("variable")]
        public List<ProvisioningVariableXmlDto> Variables { get; set; } = new List<ProvisioningVariableXmlDto>();

        [XmlArray("constrained_variables"), XmlArrayItem("constrained_variable")]
        public List<ProvisioningConstrainedVariableXmlDto> ConstrainedVariables { get; set; } = new List<ProvisioningConstrainedVariableXmlDto>();

        [XmlArray("license_users"), XmlArrayItem("license_user")]
        public List<LicenseUserXmlDto> LicenseUsers { get; set; } = new List<LicenseUserXmlDto>();
    }

    /// <summary>
    /// Nested under license as customer; customer_id must parse as a Guid, while the number and
    /// company name may be nil.
    /// </summary>
    public class CustomerXmlDto
    {
        [XmlElement("customer_id")]
        public Guid CustomerId { get; set; }

        [XmlElement("customer_number", IsNullable = true)]
        public string CustomerNumber { get; set; }

        [XmlElement("company_name", IsNullable = true)]
        public string CompanyName { get; set; }
    }

    /// <summary>
    /// Carries its string values as a values element with one value child each, and an optional
    /// custom_list_id.
    /// </summary>
    public class ProvisioningConstrainedVariableXmlDto
    {
        [XmlElement("id")]
        public Guid Id { get; set; }

        [XmlElement("name", IsNullable = true)]
        public string Name { get; set; }

        [XmlElement("description", IsNullable = true)]
        public string Description { get; set; }

        [XmlElement("custom_list_id")]
        public Guid? CustomListId { get; set; }

        [XmlArray("values"), XmlArrayItem("value")]
        public List<string> Values { get; set; } = new List<string>();
    }

    /// <summary>
    /// A license_user entry: user_id is free text, license_id must parse as a Guid, and the created
    /// and modified dates may be absent.
    /// </summary>
    public class LicenseUserXmlDto
    {
        [XmlElement("user_id", IsNullable = true)]
        public string UserId { get; set; }

        [XmlElement("license_id")]
        public Guid LicenseId { get; set; }

        [XmlElement("name", IsNullable = true)]
        public string Name { get; set; }

        [XmlElement("is_active")]
        public bool IsActive { get; set; }

        [XmlElement("created_date_utc")]
        public DateTime? CreatedDateUtc { get; set; }

        [XmlElement("modified_date_utc")]
        public DateTime? ModifiedDateUtc { get; set; }

        [XmlElement("last_modified_by", IsNullable = true)]
        public string LastModifiedBy { get; set; }
    }

    /// <summary>
    /// XML shape of an offline activation file, which binds a license key to a client.
    /// </summary>
    [XmlRoot("activation")]
    public class ActivationDto
    {
        /// <summary>
        /// Both elements are nullable strings, so an activation file that lacks either one still
        /// reads, leaving that property null.
        /// </summary>
        [XmlElement("license_key", IsNullable = true)]
        public string License_key { get; set; }

        [XmlElement("client_id", IsNullable = true)]
        public string Client_id { get; set; }
    }
}
