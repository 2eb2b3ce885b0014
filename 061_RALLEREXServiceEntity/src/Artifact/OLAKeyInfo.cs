/*
 * Sends an artifact key's database, its credentials string and whether to apply the change to
 * other objects, together with the key type being replaced.
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class OLAKeyInfo
    {
        [DataMember(Name = "artifact_key")]
        public string Artifactkey { get; set; }

        [DataMember(Name = "database_name")]
        public string DatabaseName { get; set; }

        [DataMember(Name = "credentials")]
        public string Credentials { get; set; }

        [DataMember(Name = "apply_to_other")]
        public bool ApplyToOther { get; set; }

        /// <summary>
        /// Holds the key type in effect before the change, using the same AuthKeyType as
        /// ArtifactKeyInfo.KeyType.
        /// </summary>
        [DataMember(Name = "old_key_type")]
        public AuthKeyType OldKeyType { get; set; }
    }
}
