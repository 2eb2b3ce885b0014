/*
 * Records a user's email opt-outs and answers, per email type, whether that user is unsubscribed.
 * The global UserUnsubscribed flag takes priority over everything else. Otherwise, each check
 * searches the UnsubscribedEmailTypes string for a type token, and ContainsModuleId searches the
 * comma-separated PersonalDigestUnsubscribedSections string for a section id.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Email
{
    [DataContract]
    public class EmailUnsubscriberEntity
    {
        [DataMember(Name = "username")]
        public string Username { get; set; }

        [DataMember(Name = "user_unsubscribed")]
        public bool? UserUnsubscribed { get; set; }

        [DataMember(Name = "unsubscribed_email_types")]
        public string UnsubscribedEmailTypes { get; set; }

        [DataMember(Name = "personal_digest_unsubscribed_sections")]
        public string PersonalDigestUnsubscribedSections { get; set; }

        public bool IsPersonalDigestUnsubscribed()
        {
            // A null value (possible after deserialization, where the constructor does not run)
            // is treated as false; the constructor sets it to false only for objects built in code.
            if (UserUnsubscribed == true)
                return true;

            // A case-insensitive substring search, so "daily_admin,Personal_Digest" matches. Null,
            // empty or whitespace-only type strings are skipped and fall through to false.
            if (!string.IsNullOrWhiteSpace(UnsubscribedEmailTypes) && UnsubscribedEmailTypes.IndexOf("PERSONAL_DIGEST", StringComparison.OrdinalIgnoreCase) > -1)
                return true;

            return false;
        }

        /// <summary>
        /// Follows the same two steps as IsPersonalDigestUnsubscribed, with the token
        /// "DAILY_ADMIN".
        /// </summary>
        public bool IsDailyAdminDigestUnsubscribed()
        {
            if (UserUnsubscribed == true)
                return true;

            if (!string.IsNullOrWhiteSpace(UnsubscribedEmailTypes) && UnsubscribedEmailTypes.IndexOf("DAILY_ADMIN", StringComparison.OrdinalIgnoreCase) > -1)
                return true;

            return false;
        }

        /// <summary>
        /// Uses the same logic as the other checks, with the token "WEEKLY_ADMIN".
        /// </summary>
        public bool IsWeeklyAdminDigestUnsubscribed()
        {
            if (UserUnsubscribed == true)
                return true;

            if (!string.IsNullOrWhiteSpace(UnsubscribedEmailTypes) && UnsubscribedEmailTypes.IndexOf("WEEKLY_ADMIN", StringComparison.OrdinalIgnoreCase) > -1)
                return true;

            return false;
        }

        /// <summary>
        /// Uses the same logic, with the token "ERROR_ALERT".
        /// </summary>
        public bool IsErrorAlertUnsubscribed()
        {
            if (UserUnsubscribed == true)
                return true;

            if (!string.IsNullOrWhiteSpace(UnsubscribedEmailTypes) && UnsubscribedEmailTypes.IndexOf("ERROR_ALERT", StringComparison.OrdinalIgnoreCase) > -1)
                return true;

            return false;
        }

        /// <summary>
        /// Chains to the parameterless constructor first, so UserUnsubscribed is false before
        /// Username is set.
        /// </summary>
        public EmailUnsubscriberEntity(string username) : this()
        {
            Username = username;
        }

        public EmailUnsubscriberEntity()
        {
            UserUnsubscribed = false;
        }

        /// <summary>
        /// Appends a comma to both sides, upper-cases them and runs a substring search. For
        /// example, sections "a1,B2" become "A1,B2,", and moduleId "b2" becomes "B2,", which is
        /// found, so the result is true. The search is not anchored to a comma boundary, so "1"
        /// ("1,") also matches inside "A1,". Null sections become ",".
        /// </summary>
        public bool ContainsModuleId(string moduleId)
        {
            string tmpString = PersonalDigestUnsubscribedSections + ",";

            return tmpString.ToUpper().Contains((moduleId + ",").ToUpper());
        }
    }
}
