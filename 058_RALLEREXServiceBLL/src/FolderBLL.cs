/*
 * Entry points for folder operations. Each method resolves an action from the container, passes
 * its arguments to InitActionParameters and runs Process. Where the operation has a result, it
 * then returns the action's Result. The arguments must be set before Process, because the actions'
 * validation reads them.
 */
using System.Net;
using System.IO;
using RALLEREXService.IBLL;
using RALLEREXService.Entity.Folder;
using RALLEREXService.BLL.Folder;

namespace RALLEREXService.BLL.Folder
{
    public class FolderBLL : IFolderBLL
    {
        public HttpStatusCode CreateFolder(FolderEntity folder)
        {
            CreateFolderAction createFolderAction = UnityIocHelper.DALInstance.GetService<CreateFolderAction>();
            createFolderAction.InitActionParameters(folder);
            createFolderAction.Process();
            // OK when a workbook folder is created, Created when a path is created.
            return createFolderAction.Result;
        }

        public Stream ListFolders(QueryParams queryParams)
        {
            ListFoldersAction action = UnityIocHelper.DALInstance.GetService<ListFoldersAction>();
            action.InitActionParameters(queryParams);
            action.Process();
            return action.Result;
        }

        public void DeleteFolder(string folderPath)
        {
            DeleteFolderAction deleteFolders = UnityIocHelper.DALInstance.GetService<DeleteFolderAction>();
            deleteFolders.InitActionParameters(folderPath);
            // Returns nothing; the folder and the objects under it are removed during Process.
            deleteFolders.Process();
        }

        public FolderProcessResponse MoveFolder(string folderPath, string targetPath)
        {
            MoveFolderAction action = UnityIocHelper.DALInstance.GetService<MoveFolderAction>();
            action.InitActionParameters(folderPath, targetPath);
            action.Process();
            return action.Result;
        }

        public void RenameFolder(int folderId, string folderName)
        {
            RenameFolderAction action = UnityIocHelper.DALInstance.GetService<RenameFolderAction>();
            action.InitActionParameters(folderId, folderName);
            action.Process();
        }

        public void UpdateFolder(FolderEntity folder, UpdateFolderParams upadteParams)
        {
            UpdateFolderAction action = UnityIocHelper.DALInstance.GetService<UpdateFolderAction>();
            action.InitActionParameters(folder, upadteParams);
            action.Process();
        }

        public FolderCreationType GetUserOfFolderCreationType()
        {
            GetFolderCreationTypeAction action = UnityIocHelper.DALInstance.GetService<GetFolderCreationTypeAction>();
            // No InitActionParameters call is needed, because this action takes no parameters.
            action.Process();
            return action.Result;
        }
    }
}
