using System.Collections.Generic;
using System.Runtime.Serialization;

namespace RALLEREXService.Entity.Artifact
{
    /// <summary>
    /// List artifacts which body string must
    /// using Deserialize<ListArtifactsResponse> for use.
    /// </summary>
    [DataContract]
    public class ListArtifacts
    {
        /// <summary>
        /// Count and TotalPages are paging metadata. Artifacts holds only the current page.
        /// </summary>
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "totalpagenum")]
        public int TotalPages { get; set; }

        [DataMember(Name = "artifacts")]
        public List<ArtifactEntity> Artifacts { get; set; }

    }

    [DataContract]
    public class ListArtifactLinks
    {
        /// <summary>
        /// Count is sent next to the list and is not computed from it.
        /// </summary>
        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "links")]
        public List<ArtifactLink> Links { get; set; }
    }

    /// <summary>
    /// These members are public fields, not properties, and none of them is marked for
    /// serialization.
    /// </summary>
    public class ArtifactFolder : ArtifactKey
    {
        /// <summary>
        /// This holds a string, not a boolean.
        /// </summary>
        public string ObjectDeleted;
        //Folder Id of artifact
        public string FolderId;
        //Folder name of view when delete a view folder.
        public string FolderName;
        //Full path of artifact
        public string FolderFullPath;
    }
}
