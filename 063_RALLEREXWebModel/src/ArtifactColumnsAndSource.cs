/*
 * Combines an artifact's identity (object name, database and type) with its column list, source
 * strings and query text, serialized by Newtonsoft.Json under snake_case keys.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace RALLEREX.Web.Model
{
    public class ArtifactColumnsAndSource
    {
        [JsonProperty("object_name")]
        public string ObjectName { get; set; }

        [JsonProperty("database_name")]
        public string DatabaseName { get; set; }

        [JsonProperty("object_type")]
        public string ObjectType { get; set; }

        [JsonProperty("columns")]
        public List<ArtifactColumn> Columns { get; set; }

        [JsonProperty("source")]
        public List<string> Source { get; set; }

        [JsonProperty("query_text")]
        public string QueryText { get; set; }
    }
}
