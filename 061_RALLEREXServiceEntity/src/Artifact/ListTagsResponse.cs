/*
 * Response listing tag names, with a count that is set apart from the Tags list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class ListTagsResponse
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "tags")]
        public List<string> Tags { get; set; }
    }
}
