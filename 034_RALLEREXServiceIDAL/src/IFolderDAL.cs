/*
 * Declares folder storage: lookup, listing, creating three kinds of folder, renaming, moving,
 * deleting, sharing and placing artifacts in folders. Most calls address a folder by its int ID.
 */
using System.Collections.Generic;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.Entity.Folder;

namespace RALLEREXService.IDAL
{
    public interface IFolderDAL : IConnectionInfo
    {
        FolderEntity GetNoFolderAssigned();

        /// <summary>
        /// The three GetSingle overloads are resolved by argument type: GetSingle(5) binds here,
        /// GetSingle("A") binds to the name overload with folderParentID -1, and GetSingle("A",
        /// "B") binds to the database and object overload, because "B" cannot convert to int.
        /// </summary>
        FolderEntity GetSingle(int folderId, bool includeShareWith = false, string userName = "");

        FolderEntity GetSingle(string folderName, int folderParentID = -1, string userName = "");

        FolderEntity GetSingle(string databaseName, string objectName, string userName = "");

        int GetFolderIdAnonymous(string databaseName, string objectName);

        List<FolderEntity> ListFolders(bool includeShareWith = false);

        List<FolderEntity> ListFolders(string userName);

        List<FolderEntity> ListSimpleFolders();

        List<SharedMember> GetAllSharedWiths(int folderId);

        List<FolderNameBase> ListSubFoldersName(int folderID);

        /// <summary>
        /// These four calls and the count take the folder IDs as one string, unlike the int
        /// folderId used elsewhere.
        /// </summary>
        List<ArtifactNameBase> ListRunningSnaopshot(string folderIDS);

        int GetCountOfFolderObjects(string folderIDS);

        List<ArtifactNameBase> ListObjectsLockedByOther(string folderIDS);

        List<ArtifactNameBase> ListNotManageableObjects(string folderIDS);

        List<ArtifactNameBase> ListObjects(string folderIDS);

        void DeleteFolder(int folderId);

        void RenameFolder(int folderId, string newFolderName);

        void MoveFolder(int folderId, int parentFolderId);

        /// <summary>
        /// The parent ID is nullable here, while the three create calls below require an int
        /// parent.
        /// </summary>
        bool IsSubFolderExists(int? folderParentID, string folderName);

        void CreateReadOnlyFolder(int folderParentID, string folderName);

        void CreateNormalFolder(int folderParentID, string folderName);

        void CreateSecuredFolder(int folderParentID, string folderName);

        FolderCreationType GetUserOfFolderCreationType();

        void UpdatePermissionBaseInfo(int folderId, string visibility, bool canManage);

        void ShareFolderAddMember(int folderId, SharedMember member);

        void ShareFolderRemoveUser(int folderId, string userName);

        void ShareFolderRemoveGroup(int folderId, string groupName);

        void AddFolderObject(int folderId, ArtifactKey artifact);

        /// <summary>
        /// Has the same signature as AddFolderObject, so callers must pick between the two by name.
        /// </summary>
        void AddFolderObject2(int folderId, ArtifactKey artifact);

        bool CheckFolderObjectNameExists(int folderId, string objectType, string objectName);

        void CreateWorkbookFolder(FolderEntity folder);

        /// <summary>
        /// folderId defaults to -1, the same default that folderParentID has in GetSingle.
        /// </summary>
        ArtifactKey GetFolderObject(string objectType, string objectName, int folderId = -1);
    }
}
