/*
 * Holds an artifact's visibility, public-manage setting and share list as a data contract,
 * defaulting to private with no sharing.
 */
using System.Collections.Generic;

using System.Data.Common;
using System.Runtime.Serialization;
using RALLEREXService.Entity.Users;


namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class Sharing
    {
        [DataMember(Name = "visibility")]
        public string Visibility { get; set; }

        [DataMember(Name = "can_manage")]
        public string PublicCanManage { get; set; }

        [DataMember(Name = "shared_with")]
        public List<SharedMember> SharedWith { get; set; }

        /// <summary>
        /// New instances start as "PRIVATE", with PublicCanManage as the string "false" rather than
        /// a bool, and an empty SharedWith list ready to add to.
        /// </summary>
        public Sharing()
        {
            Visibility = "PRIVATE";
            PublicCanManage = "false";
            SharedWith = new List<SharedMember>();
        }

    }
}
