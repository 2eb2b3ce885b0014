/*
 * Records who last modified an artifact and when, and summarizes one execution log entry with
 * start, end, status and an optional exit code.
 */
using Newtonsoft.Json;

namespace RALLEREX.Web.Model
{
    public class ArtifactModified
    {
        [JsonProperty("modified_by")]
        public string modified_by { get; set; }

        [JsonProperty("modified_at")]
        public string modified_at { get; set; }
    }

    public class ArtifactLogSummary
    {
        public string execution_start { get; set; }
        public string execution_end { get; set; }
        public string status { get; set; }
        public int? exit_code { get; set; }
    }
}
