/*
 * Extends the artifact identity with a description and public-access settings.
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class ArtifactPermissionBaseInfo : ArtifactKey
    {
        [DataMember(Name = "description")]
        public string Description { get; set; }


        [DataMember(Name = "visibility")]
        public string Visibility { get; set; } 

        /// <summary>
        /// A bool here, while ArtifactEntity and Sharing declare the same "can_manage" member as a
        /// string.
        /// </summary>
        [DataMember(Name = "can_manage")]
        public bool PublicCanManage { get; set; }
    }
}
