/*
 * Declares the lookups behind an artifact listing: ListArtifactProperties returns the listing from
 * QueryArtifactParams, and the other calls fetch the folders, tags, shared users, shared groups,
 * links and extra properties of artifacts.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;

namespace RALLEREXService.IDAL
{
    public interface IArtifactPropertiesDAL : IConnectionInfo
    {
        ListArtifacts ListArtifactProperties(QueryArtifactParams queryParams);

        List<FolderEntity> GetAllFoldersList();

        /// <summary>
        /// Each of these per-artifact lookups takes all the names as one string rather than as a
        /// list.
        /// </summary>
        List<ArtifactFolder> GetArtifactFolderList(string artifactNames);

        List<ArtifactTagEntity> GetArtifactTagsList(string artifactNames);

        List<ArtifactSharedMemberEntity> GetSharedUserList(string artifactNames);

        List<ArtifactSharedMemberEntity> GetSharedGroupList(string artifactNames);

        List<ArtifactLinkEntity> GetArtifactLinkList(string artifactNames);

        List<ArtifactExtraProperties> GetExtraPropertiesList(string artifactNames);
    }
}
