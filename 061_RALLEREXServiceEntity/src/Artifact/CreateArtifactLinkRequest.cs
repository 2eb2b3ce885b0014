/*
 * Request body naming the artifact key to link to and the relationship, serialized as
 * "linked_artifact_key" and "relationship".
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class CreateArtifactLinkRequest
    {
        [DataMember(Name = "linked_artifact_key")]
        public string LinkedArtifactKey { get; set; }

        [DataMember(Name = "relationship")]
        public string Relationship { get; set; }
    }
}
