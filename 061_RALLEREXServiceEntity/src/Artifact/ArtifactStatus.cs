/*
 * Status of a queried artifact, with its refresh times and enabled flag, mapped to snake_case wire
 * names.
 */
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    /// <summary>
    /// Artifact status for Xquery 
    /// </summary>
    [DataContract]
    public class ArtifactStatus
    {
        [DataMember(Name = "status")]
        public string Status { get; set; }

        [DataMember(Name = "status_reason")]
        public string StatusReason { get; set; }

        [DataMember(Name = "last_refresh")]
        public string LastRefresh { get; set; }

        [DataMember(Name = "next_refresh")]
        public string NextRefresh { get; set; }

        /// <summary>
        /// Enabled is the only boolean member; the refresh times stay strings.
        /// </summary>
        [DataMember(Name = "enabled")]
        public bool Enabled { get; set; }
    }
}
