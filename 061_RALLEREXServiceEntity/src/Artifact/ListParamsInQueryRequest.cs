/*
 * Request body carrying one query string, serialized as "query".
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class ListParamsInQueryRequest
    {
        [DataMember(Name = "query")]
        public string Query { get; set; }
    }
}
