/*
 * Data contract for a paged artifact listing, mapping the count, the total page number and the
 * artifact list onto the JSON keys "count", "totalpagenum" and "artifacts".
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
namespace RALLEREXService.Entity.Report
{
    [DataContract]
    public class ArtifactPropertiesEntity
    {
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "totalpagenum")]
        public int TotalPages { get; set; }

        [DataMember(Name = "artifacts")]
        public List<Entity.Artifact.ArtifactEntity> Artifacts { get; set; }
    }  
}
