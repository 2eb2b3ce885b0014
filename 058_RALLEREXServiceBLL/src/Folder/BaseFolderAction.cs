/*
 * Validates actions on an existing folder named by a slash-separated path. Validate splits the
 * path, resolves the segments one level at a time from the top level (-1) to the target folder,
 * and then loads the login user's folder list. It throws Forbidden unless the user manages the
 * target and every folder below it, and unless the subtree holds no refreshing snapshots, hidden
 * objects, objects locked by others or unmanageable objects. Lookups go through a DAL switched to
 * the special user. FolderDal, which subclasses assign, is used for the user's own checks.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Net;
using RALLEREXService.Entity.Folder;
using RALLEREXService.Common.Exception;
using RALLEREXService.IDAL;
using RALLEREXService.BLL.Artifact;
using RALLEREXService.Entity.Artifact;

namespace RALLEREXService.BLL.Folder
{
    public abstract class BaseFolderAction<T> : BaseAction<T>
    {
        /// <summary>
        /// Set by the subclass before Validate; this is the path that Validate resolves into
        /// folderId, parentFolderId and folderName.
        /// </summary>
        public string folderPath;
        public string folderName;
        public int folderId;
        public bool isSecuredFolder;
        public int parentFolderId;
        /// <summary>
        /// Comma-separated ids of the target folder followed by every folder below it, for example
        /// "5, 9, 8"; each subtree check receives it, and subclasses can read it after
        /// base.Validate.
        /// </summary>
        protected string allFolderIds;
        /// <summary>
        /// Verb placed in the permission error messages, such as "delete".
        /// </summary>
        protected string action;
        protected List<string> folderList;
        /// <summary>
        /// Every folder listed for the login user through the special-user DAL; GetSubFolders walks
        /// this flat list to find the subtree.
        /// </summary>
        protected List<FolderEntity> allFolders;

        private IFolderDAL SpecialFolderDal;

        protected IFolderDAL FolderDal { get; set; }
        /// <summary>
        /// Only the special-user DAL is set here; FolderDal stays unset until the subclass assigns
        /// it, and HasNotVisibleObjects and HasNotManageableObjects both need it.
        /// </summary>
        protected BaseFolderAction(IFolderDAL folderDal)
        {
            // Flags the connection to run as the special user, whose counts HasNotVisibleObjects
            // compares with the user's own FolderDal.
            this.SpecialFolderDal = folderDal;
            ((IConnectionInfo)this.SpecialFolderDal).UseSpecialUser = true;
        }

        /// <summary>
        /// The steps depend on their order: ids must be resolved before the folder list is
        /// searched, and allFolders must be loaded before GetAllFolderIds reads it. Every failure
        /// throws RALLEREXException rather than returning false.
        /// </summary>
        protected override bool Validate()
        {
            if (string.IsNullOrWhiteSpace(this.folderPath))
            {
                throw new RALLEREXException(string.Format("The {0} parameter is invalid", "folder_path"), HttpStatusCode.BadRequest);
            }

            this.folderList = new List<string>();
            SplitAndValidateFolder(this.folderPath, this.folderList, "folder_path");

            SetAndCheckFolderID(this.folderList);

            allFolders = SpecialFolderDal.ListFolders(LoginUserContext.UserName);
            // Finds the target in the user's folder list; its IsManager and Readonly flags decide
            // whether the action may continue.
            FolderEntity curFolder = allFolders.Find(x => x.FolderId == this.folderId);
            if (!curFolder.IsManager)
            {
                throw new RALLEREXException(
                    string.Format("You do not have manage rights to {0} the folder '{1}'",
                        this.action, curFolder.FolderName), HttpStatusCode.Forbidden);
            }
            if (curFolder.Readonly)
            {
                throw new RALLEREXException(
                    string.Format("You do not have manage rights to {0} the readonly folder '{1}'", 
                        this.action, curFolder.FolderName), HttpStatusCode.Forbidden);
            }
            // Also throws if any subfolder is hidden from the user or not managed by them.
            GetAllFolderIds(LoginUserContext.UserName, out this.allFolderIds);

            // Each of these four checks covers the whole subtree and throws Forbidden when it
            // finds anything.
            CheckHasRunningSnapshot(this.allFolderIds);
            HasNotVisibleObjects(this.allFolderIds);
            HasObjectsLockedByOthers(this.allFolderIds);
            HasNotManageableObjects(this.allFolderIds);

            return true;
        }

        /// <summary>
        /// Splits with FOLDER_RESTRICTION_PATTERN, where group 1 is the first segment and each
        /// capture of group 3 is one later segment, so "Sales/East_Region" yields ["Sales",
        /// "East_Region"]. Segments are appended in path order and each may hold at most 128
        /// characters. A segment that starts with an underscore or holds anything but letters,
        /// digits and underscores fails the match.
        /// </summary>
        protected virtual bool SplitAndValidateFolder(string folderPath, List<string> folderList, string paramName)
        {
            Match match = Regex.Match(folderPath.Trim(), FolderUtils.FOLDER_RESTRICTION_PATTERN, RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                throw new RALLEREXException(string.Format("The {0} parameter contains invalid characters, only letters, numbers, underscore(_) are allowed, and underscore is not allowed as the first character", paramName), HttpStatusCode.BadRequest);
            }

            string folder_name = match.Groups[1].Value.Trim();
            if(string.IsNullOrWhiteSpace(folder_name))
            {
                throw new RALLEREXException(string.Format("The {0} parameter is invalid", paramName), HttpStatusCode.BadRequest);
            }
            if (folder_name.Length > 128)
            {
                throw new RALLEREXException(string.Format("The {0} parameter contains a path whose length exceeds 128", paramName), HttpStatusCode.BadRequest);
            }
            folderList.Add(folder_name);

            for (int i = 0; i < match.Groups[3].Captures.Count; i++)
            {
                folder_name = match.Groups[3].Captures[i].Value.Trim();
                if (string.IsNullOrWhiteSpace(folder_name))
                {
                    throw new RALLEREXException(string.Format("The {0} parameter is invalid", paramName), HttpStatusCode.BadRequest);
                }
                if (folder_name.Length > 128)
                {
                    throw new RALLEREXException(string.Format("The {0} parameter contains a path whose length exceeds 128", paramName), HttpStatusCode.BadRequest);
                }
                folderList.Add(folder_name);
            }

            return true;
        }

        /// <summary>
        /// Looks up every segment but the last by name under the previous segment's id, starting at
        /// -1. For "A/B/C", A is found under -1, B under A's id and C under B's id, so folderId
        /// becomes C's id and parentFolderId becomes B's. A single-segment path leaves
        /// parentFolderId at -1. Any missing segment throws NotFound.
        /// </summary>
        private void SetAndCheckFolderID(List<string> folderList)
        {
            int parentId = -1;
            for (int i = 0; i < folderList.Count - 1; i++)
            {
                FolderEntity folder = SpecialFolderDal.GetSingle(folderList[i], parentId, "");
                if (folder == null)
                {
                    throw new RALLEREXException("The specified folder path does not exist", HttpStatusCode.NotFound);
                }
                parentId = folder.FolderId;
            }

            this.parentFolderId = parentId;
            this.folderName = folderList[folderList.Count - 1];
            FolderEntity folder2 = SpecialFolderDal.GetSingle(this.folderName, this.parentFolderId, "");
            if (folder2 == null)
            {
                throw new RALLEREXException("The specified folder path does not exist", HttpStatusCode.NotFound);
            }
            this.folderId = folder2.FolderId;
            this.isSecuredFolder = folder2.IsSecured;
        }

        /// <summary>
        /// Puts the target id first. GetSubFolders adds each child after its own descendants, so
        /// folder 5 with child 8, which has child 9, gives "5, 9, 8".
        /// </summary>
        protected bool GetAllFolderIds(string userName, out string allFolderIds)
        {
            allFolderIds = string.Empty;
            List<FolderEntity> subFolders = new List<FolderEntity>();
            if (!GetAndCheckSubFolders(userName, subFolders)) { return false; }

            foreach (FolderEntity item in subFolders)
            {
                allFolderIds = allFolderIds + ", " + item.FolderId.ToString();
            }
            allFolderIds = this.folderId.ToString() + allFolderIds;
            return true;
        }

        /// <summary>
        /// Visibility is reported before manage rights, so a subtree with both problems fails with
        /// the visibility message. Each error lists every offending folder name at once.
        /// </summary>
        private bool GetAndCheckSubFolders(string userName, List<FolderEntity> subFolders)
        {
            List<string> notManagableFolders = new List<string>();
            List<string> notVisibilityFolders = new List<string>();
            GetSubFolders(this.folderId, this.allFolders, subFolders);
            foreach (FolderEntity item in subFolders)
            {
                if (!item.IsVisibility)
                {
                    notVisibilityFolders.Add(item.FolderName);
                }
                if (!item.IsManager)
                {
                    notManagableFolders.Add(item.FolderName);
                }
            }

            if (notVisibilityFolders.Count > 0)
            {
                string errorMsg = "{0} not shared with you";
                // Picks singular or plural wording; one hidden folder X gives "The sub folder 'X'
                // is not shared with you".
                string subject = notVisibilityFolders.Count == 1 ? "The sub folder '{0}' is" : "These sub folders '{0}' are";
                subject = string.Format(subject, ConcatFoldersName(notVisibilityFolders));
                throw new RALLEREXException(string.Format(errorMsg, subject), HttpStatusCode.Forbidden);
            }
            if (notManagableFolders.Count > 0)
            {
                string errorMsg = "You do not have manage rights to {0} '{1}'";
                string subject = notManagableFolders.Count == 1 ? "the sub folder" : "these sub folders";
                throw new RALLEREXException(string.Format(errorMsg, subject, ConcatFoldersName(notManagableFolders)), HttpStatusCode.Forbidden);
            }
            return true;
        }

        /// <summary>
        /// Recursively collects every descendant of folder_id from the flat list by matching
        /// FolderParent, scanning the whole list at each level; the starting folder itself is not
        /// added.
        /// </summary>
        private void GetSubFolders(int folder_id, List<FolderEntity> allFolders, List<FolderEntity> result_set)
        {
            FolderEntity subFolder = null;
            foreach (FolderEntity folder in allFolders)
            {
                if (folder_id == folder.FolderParent)
                {
                    subFolder = folder;

                    GetSubFolders(subFolder.FolderId, allFolders, result_set);

                    result_set.Add(subFolder);
                }
            }
        }

        /// <summary>
        /// Joins the names with ", " and cuts the final separator, so ["a", "b"] becomes "a, b".
        /// Callers only reach it with at least one name.
        /// </summary>
        private string ConcatFoldersName(List<string> listFolders)
        {
            string result = string.Empty;
            for (int i = 0; i < listFolders.Count; i++)
            {
                result = result + listFolders[i] + ", ";
            }

            result = result.Substring(0, result.Length - 2);

            return result;
        }

        private void CheckHasRunningSnapshot(string folderIds)
        {
            // The snapshots are listed through the special-user DAL and their names are quoted and
            // joined; any result throws Forbidden.
            List<ArtifactNameBase> snapshots = this.SpecialFolderDal.ListRunningSnaopshot(folderIds);
            string snapshotNames = "";
            foreach (ArtifactNameBase snapshot in snapshots)
            {
                snapshotNames = snapshotNames + "'" + snapshot.ObjectName + "', ";
            }
            if (snapshotNames.Length > 0)
            {
                snapshotNames = snapshotNames.Substring(0, snapshotNames.Length - 2);
                throw new RALLEREXException(string.Format("The folder contains refreshing snapshots: {0}", snapshotNames), HttpStatusCode.Forbidden);
            }
        }

        /// <summary>
        /// Counts the subtree's objects through the special-user DAL and through the user's
        /// FolderDal. A higher special-user count means some objects are not visible to the user,
        /// so 12 against 10 throws Forbidden.
        /// </summary>
        private void HasNotVisibleObjects(string folderIds)
        {
            int countForAnonymous = this.SpecialFolderDal.GetCountOfFolderObjects(folderIds);
            int countForUser = FolderDal.GetCountOfFolderObjects(folderIds);
            if (countForAnonymous > countForUser)
            {
                throw new RALLEREXException("The folder contains objects that are not shared with you.", HttpStatusCode.Forbidden);
            }
        }

        private void HasObjectsLockedByOthers(string folderIds)
        {
            List<ArtifactNameBase> snapshots = this.SpecialFolderDal.ListObjectsLockedByOther(folderIds);
            string snapshotNames = "";
            foreach (ArtifactNameBase snapshot in snapshots)
            {
                // Uses the display name when present and the object name otherwise.
                snapshotNames = snapshotNames + "'" + (string.IsNullOrEmpty(snapshot.DisplayName) ? snapshot.ObjectName : snapshot.DisplayName) + "', ";
            }
            if (snapshotNames.Length > 0)
            {
                snapshotNames = snapshotNames.Substring(0, snapshotNames.Length - 2);
                throw new RALLEREXException(string.Format("The folder contains objects that are locked by others: {0}", snapshotNames), HttpStatusCode.Forbidden);
            }
        }

        private void HasNotManageableObjects(string folderIds)
        {
            // Queried through the user's FolderDal, so the list follows the login user's rights
            // rather than the special user's.
            List<ArtifactNameBase> artifacts = FolderDal.ListNotManageableObjects(folderIds);

            string artifactNames = "";
            foreach (ArtifactNameBase artifact in artifacts)
            {
                artifactNames = artifactNames + "'" + (string.IsNullOrEmpty(artifact.DisplayName) ? artifact.ObjectName : artifact.DisplayName) + "', ";
            }

            if (artifactNames.Length > 0)
            {
                artifactNames = artifactNames.Substring(0, artifactNames.Length - 2);
                throw new RALLEREXException(string.Format("You do not have the manage rights on these objects: {0}", artifactNames),
                    HttpStatusCode.Forbidden);
            }
        }
    }
}
