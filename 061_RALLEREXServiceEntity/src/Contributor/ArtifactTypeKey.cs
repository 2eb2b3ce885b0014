/*
 * Identifies an artifact type by its type string together with the name of the contributor that
 * provides it.
 */
using System.Runtime.Serialization;
using RALLEREXService.Common;
using RALLEREXService.Common.Utilities;

namespace RALLEREXService.Entity.Contributor
{
    [DataContract]
    public class ArtifactTypeKey
    {
        [DataMember(Name = "artifact_type")]
        public string ArtifactType { get; set; }

        [DataMember(Name = "contributor_name")]
        public string ContributorName { get; set; }
    }
}
