/*
 * Describes a shared key to drop as a data contract. It names the artifact, the object's database
 * and name, and the shared key's database and name as separate strings.
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class DropSharedKeyInfo
    {
        [DataMember(Name = "artifact_key")]
        public string Artifactkey { get; set; }

        [DataMember(Name = "object_database_name")]
        public string ObjectDatabaseName { get; set; }

        [DataMember(Name = "object_name")]
        public string ObjectName { get; set; }

        [DataMember(Name = "shared_key_database_name")]
        public string ShareKeyDatabaseName { get; set; }

        [DataMember(Name = "shared_key_name")]
        public string SharedKeyName { get; set; }
    }
}
