/*
 * Adds a serialized display name to the inherited artifact identity fields.
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class ArtifactNameBase : ArtifactKey
    {
        [DataMember(Name = "display_name")]
        public string DisplayName { get; set; }
    }
}
