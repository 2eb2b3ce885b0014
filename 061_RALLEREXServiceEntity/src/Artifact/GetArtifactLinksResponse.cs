/*
 * Response listing artifact links, with a count field set separately from the Links list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class GetArtifactLinksResponse
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "links")]
        public List<ArtifactLink> Links { get; set; }
    }
}
