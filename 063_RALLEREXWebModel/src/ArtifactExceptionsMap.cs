/*
 * Models artifact exceptions grouped into snapshots, automations and views. Each entry gives a
 * key, database, display name, status, reason and last execution time.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RALLEREX.Web.Model
{
    public class ArtifactException
    {
        [JsonProperty("object_name")]
        public string Key { get; set; }

        [JsonProperty("database_name")]
        public string Database { get; set; }

        [JsonProperty("display_name")]
        public string DisplayName { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("status_reason")]
        public string StatusReason { get; set; }

        /// <summary>
        /// The JSON key is last_executed although the property is LastRefresh; the value stays an
        /// unparsed string.
        /// </summary>
        [JsonProperty("last_executed")]
        public string LastRefresh { get; set; }
    }
    public class ListArtifactExceptionResult
    {
        [JsonProperty("snapshots")]
        public List<ArtifactException> SnapshotExceptionList { get; set; }

        [JsonProperty("automations")]
        public List<ArtifactException> AutomationExceptionList { get; set; }

        [JsonProperty("views")]
        public List<ArtifactException> ViewExceptionList { get; set; }
    }
}
