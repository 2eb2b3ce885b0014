using System.Collections.Generic;
using System.Xml.Serialization;
using Newtonsoft.Json;
using RALLEREX.Web.Common;

namespace RALLEREX.Web.Model
{
    /// <summary>
    /// Defines Base User Model.
    /// </summary>
    public class BaseUserInfo
    {
        /// <summary>
        /// Gets or sets user name.
        /// </summary>
        [XmlElement("user_name")]
        [JsonProperty("user_name")]
        public string User_Name { get; set; }

        /// <summary>
        /// Gets or sets user full name.
        /// </summary>
        [XmlElement("full_name")]
        [JsonProperty("full_name")]
        public string Full_Name { get; set; }

        /// <summary>
        /// Gets or sets user email.
        /// </summary>
        [XmlElement("email")]
        [JsonProperty("email")]
        public string Email { get; set; }
    }

    /// <summary>
    /// Defines User Model.
    /// </summary>
    public class UserInfo : BaseUserInfo
    {
        /// <summary>
        /// User Status
        /// </summary>
        [XmlElement("status")]
        [JsonProperty("status")]
        public string Status { get; set; }

        /// <summary>
        /// Gets or sets user domain name.
        /// </summary>
        [XmlElement("win_domain")]
        [JsonProperty("win_domain")]
        public string Win_Domain { get; set; }
        
        /// <summary>
        /// Gets or sets user password.
        /// </summary>
        [XmlElement("password")]
        [JsonProperty("password")]
        public string Password { get; set; }

        /// <summary>
        /// Gets or sets user role.
        /// </summary>
        [XmlElement("role")]
        [JsonProperty("role")]
        public string Role { get; set; }

        /// <summary>
        /// Gets or sets remember me indicator.
        /// </summary>
        public bool RememberMe { get; set; }

        /// <summary>
        /// Gets or sets subscribe to email indicator.
        /// </summary>
        public bool IsSubscribed { get; set; }

        /// <summary>
        /// Gets or sets weekly admin subscription indicator.
        /// </summary>
        public bool WeeklyAdmin { get; set; }

        /// <summary>
        /// Gets or sets daily admin subscription indicator.
        /// </summary>
        public bool DailyAdmin { get; set; }

        /// <summary>
        /// Gets or sets personal digest subscription indicator.
        /// </summary>
        public bool PersonalDigest { get; set; }

        /// <summary>
        /// Gets or sets error alerts subscription indicator.
        /// </summary>
        public bool ErrorAlert { get; set; }

        /// <summary>
        /// Gets the path of the user icon image.
        /// </summary>
        public string User_Icon_Path
        {
            // Any non-null Win_Domain, including empty, picks the Active Directory icon.
            get
            {
                // Paths are rooted at the site, so they resolve the same from any page.
                return Win_Domain!=null?"/Content/Images/active-directory-user.png":"/Content/Images/Local-User-Icon.png";
            }
        }

        /// <summary>
        /// Gets the attribute 'user icon'.
        /// </summary>
        public string User_Icon
        {
            // Same null test as User_Icon_Path, keeping the class name and image in step.
            get
            {
                return Win_Domain != null ? "ad-user" : "rallerex-user";
            }
        }
        /// <summary>
        /// Gets or sets the groups of the user.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public List<UserGroupsInfo> UserGroupInfos { get; set; }
        /// <summary>
        /// Gets or sets tree of published objects.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public TreeStructure PublishedObjects { get; set; }

        /// <summary>
        /// Gets or sets tree of shared objects.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public TreeStructure SharedObjects { get; set; }

        /// <summary>
        /// Gets or sets the owner user name after truncating domain name.
        /// </summary>
        public string TruncatedUserName { get; set; }

        /// <summary>
        /// Gets or sets user first name.
        /// </summary>
        public string FirstName { get; set; }

        /// <summary>
        /// Convert a User to BaseUser
        /// </summary>
        /// <returns></returns>
        public BaseUserInfo ConvertToBaseUser()
        {
            // Copies only the three base fields, so password, role and domain never reach the
            // result.
            return new BaseUserInfo() { User_Name = User_Name, Full_Name = Full_Name, Email = Email };
        }
    }

    /// <summary>
    /// Defines user extra information.
    /// </summary>
    public class UserInfoExtra : UserInfo
    {
        /// <summary>
        /// Gets the attribute 'display_name'.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        public string Display_Name
        {
            // Not serialised; built fresh from User_Name and Full_Name on each read.
            get
            {
                // For "root" only the full name shows; others get "name (full name)", e.g. "jdoe
                // (Jane Doe)", and a null Full_Name gives "jdoe ()".
                return User_Name != "root" ? $"{User_Name} ({Full_Name})" : Full_Name;
            }
        }
    }

    /// <summary>
    /// User domain model class
    /// </summary>
    public class DomainUsers
    {
        /// <summary>
        ///  List of users
        /// </summary>
        public List<UserInfo> Users;

        /// <summary>
        /// Start index 
        /// </summary>
        public int StartIndex;
    }
}
