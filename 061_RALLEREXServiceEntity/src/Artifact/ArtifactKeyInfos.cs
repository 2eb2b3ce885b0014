/*
 * Wraps a list of artifact key infos for the "objectlist" contract member, and pairs a target view
 * with the list of objects to apply it to.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    [DataContract]
    public class ArtifactKeyInfos
    {
        [DataMember(Name = "objectlist")]
        public List<ArtifactKeyInfo> ObjectList { get; set; }
    }

    /// <summary>
    /// Has no DataContract attribute; it bundles a view's database, name and query text with the
    /// objects it targets.
    /// </summary>
    public class ApplyToAllViewInfos
    {
        public string DatabaseName { get; set; }
        public string ObjectName { get; set; }
        public string QueryText { get; set; }
        public List<ArtifactKeyInfo> ObjectList { get; set; }

        /// <summary>
        /// Uses the same backtick-quoted database.object format as the other ArtifactKey
        /// properties.
        /// </summary>
        public string ArtifactKey
        {
            get
            {
                return string.Format("`{0}`.`{1}`", DatabaseName, ObjectName);
            }
        }
    }
}
