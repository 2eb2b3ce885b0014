/*
 * Holds license details read from XML or JSON and derives display values from them. Type is kept
 * as text and parsed into LicenseType on every read of Expired and TypeLabel, so it must be text
 * that Enum.Parse accepts for LicenseType, matched case-sensitively; null or unknown text makes
 * those getters throw.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RALLEREX.Web.Model
{
    public class LicenseModel
    {
        private const string OLD_LICENSE_VERSION = "2.X";
        private const string SITE_MESSAGE_TRIAL_VERSION = "Trial Version";

        /// <summary>
        /// Only these four types have labels; TypeLabel maps INVALID to another key first, and any
        /// other value missing here makes the lookup throw KeyNotFoundException.
        /// </summary>
        private static readonly Dictionary<LicenseType, string> TypeLabelDict = new Dictionary<LicenseType, string>()
        {
            {LicenseType.PERMANENT, "Permanent" },
            {LicenseType.TERM, "Term" },
            {LicenseType.SYSDATETRIAL, "Trial" },
            {LicenseType.DATEDTRIAL, "Trial" },
        };

        [XmlElement("license_current_users")]
        [JsonProperty("license_current_users")]
        public int CurrentUsers { get; set; }

        [XmlElement("license_expiry")]
        [JsonProperty("license_expiry")]
        public string Expiry { get; set; }

        [XmlElement("license_key")]
        [JsonProperty("license_key")]
        public string Key { get; set; }

        [XmlElement("license_max_servers")]
        [JsonProperty("license_max_servers")]
        public int MaxServers { get; set; }

        [XmlElement("license_max_users")]
        [JsonProperty("license_max_users")]
        public int MaxUsers { get; set; }

        [XmlElement("license_message")]
        [JsonProperty("license_message")]
        public string Message { get; set; }

        [XmlElement("license_modules")]
        [JsonProperty("license_modules")]
        public List<string> Modules { get; set; }

        [XmlElement("license_modules_flag")]
        [JsonProperty("license_modules_flag")]
        public int ModulesFlag { get; set; }

        [XmlElement("license_number")]
        [JsonProperty("license_number")]
        public string Number { get; set; }

        [XmlElement("license_type")]
        [JsonProperty("license_type")]
        public string Type { get; set; }


        [XmlElement("license_version")]
        [JsonProperty("license_version")]
        public string Version { get; set; }

        /// <summary>
        /// These two carry no serialization attributes, so XML and JSON use the C# property names.
        /// </summary>
        public bool BasePrimary { get; set; }

        public bool DataConnectivityPrimary { get; set; }

        [XmlIgnore]
        [JsonIgnore]
        public bool Expired
        {
            get
            {
                return (LicenseType)Enum.Parse(typeof(LicenseType), this.Type) == LicenseType.INVALID;
            }
        }

        [XmlIgnore]
        [JsonIgnore]
        public string TypeLabel
        {
            get
            {
                LicenseType type = (LicenseType)Enum.Parse(typeof(LicenseType), this.Type);
                if (type == LicenseType.INVALID)
                {
                    // An invalid license is labelled "Trial" when Message equals "Trial Version"
                    // exactly (ordinal, case-sensitive) and "Term" otherwise.
                    if (string.Equals(SITE_MESSAGE_TRIAL_VERSION, this.Message))
                    {
                        type = LicenseType.SYSDATETRIAL;
                    }
                    else
                    {
                        type = LicenseType.TERM;
                    }
                }

                return TypeLabelDict[type];
            }
        }

        [XmlIgnore]
        [JsonIgnore]
        public bool OldVersionLicense
        {
            get
            {
                // True only when Version is exactly "2.X" and ModulesFlag is 0; a null Version
                // gives false.
                return string.Equals(OLD_LICENSE_VERSION, this.Version) && 0 == this.ModulesFlag;
            }
        }
    }
}
