/*
 * One sharing entry for a user or a group, with manage and publish rights held as strings and read
 * as booleans.
 */
using RALLEREXService.Common.Extensions;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class SharedMember
    {
        [DataMember(Name = "can_manage")]
        public string CanManage { get; set; }
        [DataMember(Name = "can_publish")]
        public string CanPublish { get; set; }
        /// <summary>
        /// EmitDefaultValue = false leaves user_name or group_name out of the output when it is
        /// null.
        /// </summary>
        [DataMember(Name = "user_name", EmitDefaultValue = false)]
        public string UserName { get; set; }
        [DataMember(Name = "group_name", EmitDefaultValue = false)]
        public string GroupName { get; set; }

        public bool isUser
        {
            get
            {
                // An entry counts as a user only when GroupName is empty and UserName is not; if
                // both names are set, this is false.
                return string.IsNullOrEmpty(GroupName) && !string.IsNullOrEmpty(UserName);
            }
        }

        public bool isManager
        {
            get
            {
                // Converts the string flag through the ToBoolean extension from Common.Extensions.
                return CanManage.ToBoolean();
            }
        }

        public bool isPublisher
        {
            get
            {
                return CanPublish.ToBoolean();
            }
        }
    }
}
