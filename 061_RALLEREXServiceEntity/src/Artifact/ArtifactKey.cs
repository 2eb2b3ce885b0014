/*
 * Identifies an artifact by database name, object name and object type, and serves as the base
 * contract for several derived artifact records.
 */
using System.Runtime.Serialization;
using RALLEREXService.Entity.Users;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class ArtifactKey
    {
        [DataMember(Name = "database_name")]
        public string DatabaseName { get; set; }
        
        [DataMember(Name = "object_name")] 
        public string ObjectName { get; set; }
        
        [DataMember(Name = "object_type")]
        public string ObjectType { get; set; }

    }
}
