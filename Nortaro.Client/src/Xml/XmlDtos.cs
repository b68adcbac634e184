/*
 * Defines XML-serializable shapes for provisioning features, limitations and variables, and for
 * software-release limitations. Each property maps to a snake_case element through XmlElement, and
 * the public parameterless constructors let XmlSerializer create instances while deserializing.
 */
using System;
using System.Xml;
using System.Xml.Serialization;

namespace Nortaro.Client.Xml
{
    public class ProvisioningFeatureXmlDto
    {
        public ProvisioningFeatureXmlDto()
        {
        }

        /// <summary>
        /// Guid and int elements need text the serializer can parse, and malformed content makes
        /// deserialization throw an InvalidOperationException.
        /// </summary>
        [XmlElement("id")]
        public Guid Id { get; set; }

        /// <summary>
        /// IsNullable = true makes XmlSerializer write a null string as an element marked
        /// xsi:nil="true" instead of leaving the element out.
        /// </summary>
        [XmlElement("name", IsNullable = true)]
        public string Name { get; set; }

        [XmlElement("description", IsNullable = true)]
        public string Description { get; set; }

        [XmlElement("is_active")]
        public bool IsActive { get; set; }

        /// <summary>
        /// XmlSerializer writes DateTime values in the xs:dateTime text format.
        /// </summary>
        [XmlElement("expiration_date_utc")]
        public DateTime? ExpirationDateUtc { get; set; }
    }

    public class ProvisioningLimitationXmlDto
    {
        public ProvisioningLimitationXmlDto()
        {
        }

        [XmlElement("id")]
        public Guid Id { get; set; }

        [XmlElement("name", IsNullable = true)]
        public string Name { get; set; }

        [XmlElement("description", IsNullable = true)]
        public string Description { get; set; }

        [XmlElement("value")]
        public int? Value { get; set; }

        [XmlElement("consumption_reset_mode")]
        public int? ConsumptionResetMode { get; set; }

        [XmlElement("consumption_reset_period_days")]
        public int? ConsumptionResetPeriodDays { get; set; }
    }

    public class ProvisioningVariableXmlDto
    {
        public ProvisioningVariableXmlDto()
        {
        }

        [XmlElement("id")]
        public Guid Id { get; set; }

        [XmlElement("name", IsNullable = true)]
        public string Name { get; set; }

        [XmlElement("description", IsNullable = true)]
        public string Description { get; set; }

        [XmlElement("value", IsNullable = true)]
        public string Value { get; set; }
    }

    public class SoftwareReleaseLimitationXmlDto
    {
        public SoftwareReleaseLimitationXmlDto()
        {
        }

        /// <summary>
        /// ElementName = "id" is the named-argument form of the mapping that the classes above
        /// write positionally as XmlElement("id").
        /// </summary>
        [XmlElement(ElementName = "id")]
        public Guid Id { get; set; }

        [XmlElement(ElementName = "product_id")]
        public Guid ProductId { get; set; }

        [XmlElement(ElementName = "software_release", IsNullable = true)]
        public string SoftwareRelease { get; set; }

        [XmlElement(ElementName = "description", IsNullable = true)]
        public string Description { get; set; }
    }
}
