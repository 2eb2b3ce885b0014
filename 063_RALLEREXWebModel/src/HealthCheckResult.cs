/*
 * Maps a JSON health-check report: when it ran, its status, an error description and a list of
 * error records. Each HealthCheckError ties a record id, a scenario id and scenario type, and the
 * database object involved to its impact, a suggested solution, a folder and a creation time. The
 * JsonProperty names fix the wire format, and timestamps stay strings, so no date parsing happens
 * during deserialization.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace RALLEREX.Web.Model
{
    public class HealthCheckResult
    {
        [JsonProperty("run_at")]
        public string RunAt { get; set; }

        [JsonProperty("status")]
        public string Status { get; set; }

        [JsonProperty("error_desc")]
        public string ErrorDesc { get; set; }

        [JsonProperty("error_list")]
        public List<HealthCheckError> ErrorList { get; set; }
    }

    public class HealthCheckError
    {
        [JsonProperty("record_id")]
        public int RecordID { get; set; }

        [JsonProperty("scenario_id")]
        public int ScenarioID { get; set; }

        [JsonProperty("scenario_type")]
        public ScenarioType ScenarioType { get; set; }

        [JsonProperty("database_name")]
        public string DatabaseName { get; set; }

        [JsonProperty("object_name")]
        public string ObjectName { get; set; }

        [JsonProperty("object_type")]
        public string ObjectType { get; set; }

        [JsonProperty("publisher")]
        public string Publisher { get; set; }

        [JsonProperty("impact")]
        public string Impact { get; set; }

        [JsonProperty("solution")]
        public string Solution { get; set; }

        [JsonProperty("folder")]
        public string Folder { get; set; }

        [JsonProperty("created_at")]
        public string CreatedAt { get; set; }

        [JsonProperty("display_name")]
        public string DisplayName { get; set; }
    }
}
