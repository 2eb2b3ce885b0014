/*
 * Extends the artifact identity with database type, authentication type, hub configuration and key
 * type, for passing connection-related key details.
 */
using System.Data.Common;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class ArtifactKeyInfo : ArtifactKey
    {
        [DataMember(Name = "database_type")]
        public string DatabaseType { get; set; }

        [DataMember(Name = "authentication_type")]
        public string AuthenticationType { get; set; }

        [DataMember(Name = "hub_configuration")]
        public string HubConfiguration { get; set; }

        [DataMember(Name = "key_type")]
        public AuthKeyType KeyType { get; set; }

        /// <summary>
        /// Builds the same backtick-quoted form as ArtifactEntity.ArtifactKey, but from
        /// DatabaseName and ObjectName; for example, "db" and "obj" give "`db`.`obj`". It is not a
        /// data member.
        /// </summary>
        public string ArtifactKey
        {
            get
            {
                return string.Format("`{0}`.`{1}`", DatabaseName, ObjectName);
            }
        }

        /// <summary>
        /// A public field with no DataMember attribute, so it is left out of the data contract.
        /// </summary>
        public bool IsRedirectKey;
    }
}
