/*
 * Reports one domain's sync state as a data contract: the account used, a status and its message,
 * the last successful and failed sync times, the last error, and the schedule. The sync times
 * travel as strings, so the contract imposes no date format. Each property is a plain
 * auto-property with no checks.
 */
using RALLEREXService.Entity.Schedule;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.ActiveDirectory
{
    [DataContract]
    public class ADDomainDetails
    {
        [DataMember(Name = "username")]
        public string Username
        {
            get;
            set;
        }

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
        public string LastSuccessfulSync
        {
            get;
            set;
        }

        [DataMember(Name = "last_failed_sync")]
        public string LastFailedSync
        {
            get;
            set;
        }

        [DataMember(Name = "last_error_message")]
        public string LastErrorMessage
        {
            get;
            set;
        }

        [DataMember(Name = "schedule")]
        public ArtifactSchedule Schedule
        {

           get;
            set;

        }

    }
}
