/*
 * Pairs an artifact's object and database names with its query text, under snake_case JSON keys.
 */
using Newtonsoft.Json;

namespace RALLEREX.Web.Model
{
    public class ArtifactQueryText
    {
        [JsonProperty("object_name")]
        public string ObjectName { get; set; }

        [JsonProperty("database_name")]
        public string DatabaseName { get; set; }

        [JsonProperty("query_text")]
        public string QueryText { get; set; }
    }
}
