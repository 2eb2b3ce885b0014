/*
 * Adds singular and plural display names to the contributor and artifact-type key pair.
 */
using System.Runtime.Serialization;
using RALLEREXService.Common;
using RALLEREXService.Common.Utilities;

namespace RALLEREXService.Entity.Contributor
{
    [DataContract]
    public class ArtifactType : ArtifactTypeKey
    {
        [DataMember(Name = "singular_name")]
        public string SingularName { get; set; }

        [DataMember(Name = "plural_name")]
        public string PluralName { get; set; }
    }
}
