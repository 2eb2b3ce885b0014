/*
 * Returns artifact types together with a count; Count is set independently and is not derived from
 * the list.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using RALLEREXService.Common;
using RALLEREXService.Common.Utilities;

namespace RALLEREXService.Entity.Contributor
{
    [DataContract]
    public class ListArtifactType
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "artifact_types")]
        public List<ArtifactType> ArtifactTypes { get; set; }
    }
}
