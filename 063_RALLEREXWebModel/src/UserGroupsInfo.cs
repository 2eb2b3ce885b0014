using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using RALLEREX.Web.Common;

namespace RALLEREX.Web.Model
{
    /// <summary>
    /// User Group model hold the Group wise User list
    /// </summary>
    public class UserGroupsInfo
    {
        /// <summary>
        /// Group of User
        /// </summary>
        [XmlElement("groupname")]
        [JsonProperty("groupname")]
        public string GroupName { get; set; }

        /// <summary>
        /// full name of the Group
        /// </summary>
        [XmlElement("fullname")]
        [JsonProperty("fullname")]
        public string FullName { get; set; }

        /// <summary>
        /// windows domain of the Group
        /// </summary>
        [XmlElement("win_domain")]
        [JsonProperty("win_domain")]
        public string Win_Domain { get; set; }

        /// <summary>
        /// Owner of the Group
        /// </summary>
        [XmlElement("owner")]
        [JsonProperty("owner")]
        public string Owner { get; set; }

        /// <summary>
        /// Computed from Win_Domain and skipped in both JSON and XML, so it is never sent or read
        /// back.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public string GroupType
        {
            get
            {
                // Any non-null domain, even an empty string, counts as Active Directory; only null
                // gives the local group.
                return Win_Domain != null ? "Active Directory group" : "Intelligence Central group";
            }
        }
        [XmlIgnore]
        [JsonIgnore]
        public string Group_Icon_Path
        {
            get
            {
                // Same null test as GroupType, so icon and type always agree.
                return Win_Domain != null ? "/Content/Images/active-directory-group.png" : "/Content/Images/Local-Group-Icon.png";
            }
        }

        /// <summary>
        /// Gets the attribute 'group icon'.
        /// </summary>
        [XmlElement("group_icon")]
        [JsonProperty("group_icon")]
        public string GroupIcon
        {
            // Getter only: JSON writes group_icon out but ignores it on read, while XmlSerializer
            // skips properties without a setter.
            get
            {
                // The value follows Win_Domain, so a posted group_icon has no effect.
                return Win_Domain != null ? "ad-group" : "rallerex-group";
            }
        }

        /// <summary>
        /// List of users all under a Group
        /// </summary>
        [XmlElement("members")]
        [JsonProperty("members")]
        public List<UserInfo> Members { get; set; }
    }
}
