/*
 * Models a count and list of users who unsubscribed from emails. Each user has an overall flag,
 * and the unsubscribed email types and digest sections are each held as a single string.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
namespace RALLEREX.Web.Model
{
    public class EmailUnsubscriber
    {
        [JsonProperty("username")]
        public string User_Name { get; set; }

        [JsonProperty("user_unsubscribed")]
        public bool UserUnsubscribed { get; set; }

        [JsonProperty("unsubscribed_email_types")]
        public string UnsubscribedEmailTypes { get; set; }

        [JsonProperty("personal_digest_unsubscribed_sections")]
        public string PersonalDigestUnsubscribedSections { get; set; }
    }

    public class EmailUnsubscriberList
    {
        /// <summary>
        /// Count is read from its own key and is not computed from Users.
        /// </summary>
        [JsonProperty("count")]
        public int Count { get; set; }

        [JsonProperty("users")]
        public List<EmailUnsubscriber> Users { get; set; }
    }
}
