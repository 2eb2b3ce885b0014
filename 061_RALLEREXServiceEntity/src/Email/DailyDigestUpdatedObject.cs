/*
 * Digest entry for a change to an object: who made it, an event type string, and the EventData
 * payload holding the old and new values.
 */
using System.Runtime.Serialization;

//CODE/SERVICES/RALLEREXService.Entity/Email/DailyDigestUpdatedObject.cs
namespace RALLEREXService.Entity.Email
{
    [DataContract]
    public class DailyDigestUpdatedObject : DailyDigestBase
    {
        [DataMember(Name = "updated_by")]
        public RALLEREXService.Entity.User.UserEntity UpdatedBy { get; set; }

        [DataMember(Name = "event_type")]
        public string EventType { get; set; }

        [DataMember(Name = "data")]
        public EventData Data { get; set; }
    }
}
