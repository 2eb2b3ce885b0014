/*
 * Response carrying the created artifact's key, serialized as "artifact_key".
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class CreateArtifactResponse
    {
        [DataMember(Name = "artifact_key")]
        public string Key { get; set; }
    }
}
