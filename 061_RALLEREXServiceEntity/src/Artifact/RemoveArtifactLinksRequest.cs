/*
 * Request naming the linked artifact key and relationship to remove, using the same serialized
 * names as CreateArtifactLinkRequest.
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class RemoveArtifactLinksRequest
    {
        [DataMember(Name = "linked_artifact_key")]
        public string LinkedArtifactKey { get; set; }

        [DataMember(Name = "relationship")]
        public string Relationship { get; set; }
    }
}
