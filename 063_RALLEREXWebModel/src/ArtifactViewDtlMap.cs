/*
 * Defines the full detail record of an artifact, including sharing, links, tags, locking and
 * management flags. It also defines a sample-data result: object-array rows, a total count and a
 * table schema built from ArtifactColumn entries.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using RALLEREX.Artifact.Common;
using RALLEREX.Web.Common;

namespace RALLEREX.Web.Model
{
    public class ArtifactInfoDetail
    {
        public string key { get; set; }
        public string contributor_code { get; set; }
        public string artifact_type { get; set; }
        public string display_type { get; set; }
        public string version { get; set; }
        public string name { get; set; }
        public string description { get; set; }
        /// <summary>
        /// The initializer sets Visibility.NONE, so a record built without setting visibility,
        /// including one read from JSON that omits it, reports NONE.
        /// </summary>
        public Visibility visibility { get; set; } = Visibility.NONE;
        /// <summary>
        /// can_manage is nullable, so an absent value stays distinguishable from false.
        /// </summary>
        public bool? can_manage { get; set; }
        public List<SharingDetail> shared_with { get; set; }
        public string folder { get; set; }
        public int folder_id { get; set; }
        public List<string> tags { get; set; }
        public string owner { get; set; }
        public string created_at { get; set; }
        public string modified_by { get; set; }
        public string modified_at { get; set; }
        public string etag { get; set; }
        public List<LinkDetail> links { get; set; }
        public string database { get; set; }
        public string locked_by { get; set; }
        public string last_used { get; set; }
        public bool is_visible { get; set; }
        public string sequence_no { get; set; }
        public bool is_manager { get; set; }
    }

    public class DataSchema
    {
        [JsonProperty("table_name")]
        public string TableName { get; set; }

        [JsonProperty("database_name")]
        public string DatabaseName { get; set; }

        [JsonProperty("columns")]
        public List<ArtifactColumn> ColumnList { get; set; }
    }

    public class ArtifactSampleData
    {
        /// <summary>
        /// The constructor creates an empty list, so a new instance starts with Data empty rather
        /// than null.
        /// </summary>
        [JsonProperty("data")]
        public List<object[]> Data { get; set; }

        [JsonProperty("total_counts")]
        public int TotalCounts { get; set; }

        [JsonProperty("schema")]
        public DataSchema Schema { get; set; }

        public ArtifactSampleData()
        {
            Data = new List<object[]>();
        }
    }
}
