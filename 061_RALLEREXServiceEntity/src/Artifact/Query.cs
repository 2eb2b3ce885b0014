/*
 * Wraps a single query string, serialized under the name "query_text".
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class Query
    {
        [DataMember(Name = "query_text")]
        public string Query_Text { get; set; }
    }
}
