/*
 * Returns unsubscriber records together with a count; Count is set separately from the Users list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Email
{
    [DataContract]
    public class EmailUnsubscriberList
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "users")]
        public List<EmailUnsubscriberEntity> Users { get; set; }
    }
}
