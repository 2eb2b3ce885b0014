/*
 * Data contract for one sync result. It holds the status, its message, and the last successful
 * sync time, exposed as LastSyncTime but serialized as "last_successful_sync". It also holds the
 * ADUserList the sync returned, serialized under "UserData".
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.ActiveDirectory
{
    [DataContract]
    public class ADDomainSyncInfo
    {
        [DataMember(Name = "status")]
        public string Status
        {
            get;
            set;
        }

        [DataMember(Name = "status_message")]
        public string StatusMessage
        {
            get;
            set;
        }

        [DataMember(Name = "last_successful_sync")]
        public string LastSyncTime
        {
            get;
            set;
        }

        [DataMember(Name = "UserData")]
        public ADUserList UserData
        {
            get;
            set;
        }
    }
}
