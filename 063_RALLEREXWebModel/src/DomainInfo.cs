/*
 * Describes a domain's sync state: last error, last failed and successful sync times, the groups
 * and users found, and a schedule detail. A separate, smaller shape holds a start time with a
 * repeat quantity and unit.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RALLEREX.Web.Model
{
    public class DomainInfo
    {
        public string last_error_message { get; set; }
        public string last_failed_sync { get; set; }
        public string last_successful_sync { get; set; }
        public string status { get; set; }
        public string pageStatus { get; set; }
        public string status_message { get; set; }
        public string username { get; set; }
        public string auth_ticket { get; set; }
        public int start_index { get; set; }
        public virtual List<GroupInfo> groups { get; set; }
        public virtual List<UserInfo> users { get; set; }
        public ArtifactScheduleDetail schedule_detail { get; set; }
        /// <summary>
        /// domainName and isunsaveddomain are marked JsonIgnore, so Newtonsoft.Json neither writes
        /// nor reads them.
        /// </summary>
        [JsonIgnore]
        public string domainName { get; set; }
        [JsonIgnore]
        public bool isunsaveddomain { get; set; }


    }
    public class DomainScheduleInfo
    {
        public string start_at { get; set; }
        public string repeat_quantity { get; set; }
        public string repeat_time_unit { get; set; }
    }
}
