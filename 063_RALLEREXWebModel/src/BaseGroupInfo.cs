/*
 * Describes a group for XML and JSON exchange: name, full name, email, Windows domain, owner and a
 * list of basic member records. The attributes fix the wire names, so renaming a C# property
 * leaves the serialized form unchanged, while editing an attribute string changes it; note that
 * Owner keeps a capitalised wire name unlike the others.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace RALLEREX.Web.Model
{
    /// <summary>
    /// BaseGroupInfo
    /// </summary>
    public class BaseGroupInfo
    {
        [XmlElement("groupname")]
        [JsonProperty("groupname")]
        public string GroupName { get; set; }
        [XmlElement("fullname")]
        [JsonProperty("fullname")]
        public string FullName { get; set; }
        [XmlElement("email")]
        [JsonProperty("email")]
        public string Email { get; set; }
        [XmlElement("win_domain")]
        [JsonProperty("win_domain")]
        public string Win_Domain { get; set; }
        [XmlElement("Owner")]
        [JsonProperty("Owner")]
        public string Owner { get; set; }
        [XmlElement("base_members")]
        [JsonProperty("base_members")]
        public List<BaseUserInfo> BaseMembers { get; set; }
    }
}
