using System.IO;
using System.Net;
using RALLEREXService.Entity.Exceptions;
using RALLEREXService.Entity.Folder;

namespace RALLEREXService.IBLL
{
    /// <summary>
    /// Behind BLLAccess.FolderBLL. CreateFolder reports its outcome as a System.Net HttpStatusCode,
    /// and folders are addressed by path for delete and move but by integer id for rename.
    /// </summary>
    public interface IFolderBLL
    {
        HttpStatusCode CreateFolder(FolderEntity folder);

        Stream ListFolders(QueryParams queryParams);

        void DeleteFolder(string folderPath);

        FolderProcessResponse MoveFolder(string folderPath, string targetPath);

        void RenameFolder(int folderId, string folderName);

        void UpdateFolder(FolderEntity folder, UpdateFolderParams upadteParams);

        FolderCreationType GetUserOfFolderCreationType();
    }
}
