/*
 * Builds lookup dictionaries of artifact properties from IArtifactPropertiesDAL for the given
 * artifactNames string. Most dictionaries are keyed by database and object name joined with a dot;
 * links are keyed by BlobName. Shares, tags and folders pass each row through a private Fill
 * helper, which creates the entry the first time a key appears. A null list from the DAL for
 * shares, tags or folders yields an empty dictionary.
 */
using System;
using log4net;
using RALLEREXService.Common;
using RALLEREXService.IDAL;
using System.Linq;
using RALLEREXService.BLL.Folder;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;
using System.Collections.Generic;

namespace RALLEREXService.BLL.Artifact
{
    public class ArtifactRepository
    {
        #region Public methods
        public static Dictionary<string, List<SharedMember>> GetAllSharedWiths(IArtifactPropertiesDAL artifactDal, string artifactNames)
        {
            Dictionary<string, List<SharedMember>> shareDict = new Dictionary<string, List<SharedMember>>();

            // User rows are added before group rows, so in each key's list the users come first.
            List<ArtifactSharedMemberEntity> sharedUserList = artifactDal.GetSharedUserList(artifactNames);
            if (sharedUserList != null)
            {
                sharedUserList.ForEach(x => FillSharedMember(x, shareDict, true));
            }

            List<ArtifactSharedMemberEntity> sharedGroupList = artifactDal.GetSharedGroupList(artifactNames);
            if (sharedGroupList != null)
            {
                sharedGroupList.ForEach(x => FillSharedMember(x, shareDict, false));
            }
            return shareDict;
        }

        public static Dictionary<string, List<string>> GetAllTags(IArtifactPropertiesDAL artifactDal, string artifactNames)
        {
            // Each key's tag list holds no duplicates, because FillTag skips a tag it has already
            // seen.
            Dictionary<string, List<string>> tagsDict = new Dictionary<string, List<string>>();

            List<ArtifactTagEntity> artifactTagsList = artifactDal.GetArtifactTagsList(artifactNames);
            if (artifactTagsList != null)
            {
                artifactTagsList.ForEach(x => FillTag(x, tagsDict));
            }
            return tagsDict;
        }

        public static Dictionary<string, string> GetAllFolders(IArtifactPropertiesDAL artifactDal, string artifactNames)
        {
            Dictionary<string, string> folderDict = new Dictionary<string, string>();

            // Starts as an empty list, so FillFolder always receives a non-null folder list even
            // when the DAL returns null.
            List<FolderEntity> allFolders = new List<FolderEntity>();
            List<FolderEntity> allFoldersList = artifactDal.GetAllFoldersList();
            if (allFoldersList != null)
            {
                allFolders = allFoldersList;
            }

            List<ArtifactFolder> artifactFolderList = artifactDal.GetArtifactFolderList(artifactNames);
            if (artifactFolderList != null)
            {
                artifactFolderList.ForEach(x => FillFolder(x, allFolders, folderDict));
            }
            return folderDict;
        }

        public static Dictionary<string, List<ArtifactLink>> GetAllLinks(IArtifactPropertiesDAL artifactDal, string artifactNames)
        {
            Dictionary<string, List<ArtifactLink>> linkDict = new Dictionary<string, List<ArtifactLink>>();

            List<ArtifactLinkEntity> artifactLinksList = artifactDal.GetArtifactLinkList(artifactNames);
            // Rows are grouped by BlobName in the order returned, and a link that appears twice is
            // kept twice.
            foreach (var item in artifactLinksList)
            {
                string blobName = item.BlobName;
                if (!linkDict.ContainsKey(blobName))
                {
                    linkDict.Add(blobName, new List<ArtifactLink>());
                }
                linkDict[blobName].Add(new ArtifactLink { LinkedArtifactKey = item.LinkedArtifactKey, Relationship = item.Relationship });
            }
            return linkDict;
        }

        public static Dictionary<string, AjaxDictionary<string, string>> GetAllExtraProperties(IArtifactPropertiesDAL artifactDal, string artifactNames)
        {
            Dictionary<string, AjaxDictionary<string, string>> extraPropertiesDict = new Dictionary<string, AjaxDictionary<string, string>>();

            List<ArtifactExtraProperties> allExtraPropertiesList = artifactDal.GetExtraPropertiesList(artifactNames);
            foreach (var item in allExtraPropertiesList)
            {
                // For example, DatabaseName "Sales" and ObjectName "Report1" give the key
                // "Sales.Report1".
                string key = item.DatabaseName + "." + item.ObjectName;
                if (!extraPropertiesDict.ContainsKey(key))
                {
                    extraPropertiesDict.Add(key, new AjaxDictionary<string, string>());
                }
                extraPropertiesDict[key].Add(item.PropertyName, item.PropertyValue);
            }
            return extraPropertiesDict;
        }
        #endregion

        #region Private methods
        private static void FillSharedMember(ArtifactSharedMemberEntity artifactSharedMember, Dictionary<string, List<SharedMember>> shareDict, bool isUser)
        {
            string databaseName = artifactSharedMember.DatabaseName;
            string objectName = artifactSharedMember.ObjectName;
            string sharedWith = artifactSharedMember.SharedWith;
            string canManage = artifactSharedMember.CanManage;

            // Uses the same dotted key as the other lookups, so rows for one artifact share one
            // list.
            if (!shareDict.ContainsKey(databaseName + "." + objectName))
            {
                shareDict.Add(databaseName + "." + objectName, new List<SharedMember>());
            }

            shareDict[databaseName + "." + objectName].Add(
                new SharedMember
                {
                    UserName = isUser ? sharedWith : string.Empty,
                    GroupName = isUser ? string.Empty : sharedWith,
                    CanManage = canManage
                });
        }

        private static void FillTag(ArtifactTagEntity artifactTag, Dictionary<string, List<string>> tagsDict)
        {
            string databaseName = artifactTag.DatabaseName;
            string objectName = artifactTag.ObjectName;
            string tag = artifactTag.Tag;

            if (!tagsDict.ContainsKey(databaseName + "." + objectName))
            {
                tagsDict.Add(databaseName + "." + objectName, new List<string>());
            }

            List<string> tags = tagsDict[databaseName + "." + objectName];

            if (!tags.Contains(tag))
            {
                tags.Add(tag);
            }
        }

        private static void FillFolder(ArtifactFolder artifact, List<FolderEntity> allFolders, Dictionary<string, string> folderDict)
        {
            string folderId = artifact.FolderId;
            string databaseName = artifact.DatabaseName;
            string objectName = artifact.ObjectName;

            bool isPrivate = false;
            string fullPath = string.Empty;
            int nFolderID = -1;

            // An empty FolderId marks the artifact private and passes -1 as the id. Any other
            // value goes through Convert.ToInt32, which throws on non-numeric text and turns null
            // into 0.
            if (string.Empty == folderId)
            {
                isPrivate = true;
            }
            else
            {
                nFolderID = Convert.ToInt32(folderId);
            }

            //use FolderUtils
            FolderUtils.GetFolderFullPathRecursive(allFolders, nFolderID, ref isPrivate, ref fullPath);

            // The first folder row for an artifact wins; later rows for the same key are ignored.
            if (!folderDict.ContainsKey(databaseName + "." + objectName))
            {
                folderDict.Add(databaseName + "." + objectName, fullPath);
            }
        }
        #endregion
    }
}
