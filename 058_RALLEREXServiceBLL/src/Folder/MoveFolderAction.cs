/*
 * Moves or renames a folder, given as a source path, to a target path, creating any missing
 * folders on the way. InitActionParameters sets the paths and a default 200 response. Validate
 * splits and checks the target path and rejects a target that already exists as another folder.
 * DoProcess then creates the target's parent chain and either renames in place or moves, setting
 * the response URL and status. Lookups go through the data-access object flagged with
 * UseSpecialUser, while writes go through FolderDal. folderId, parentFolderId, folderName,
 * folderList and isSecuredFolder come from the base class and are read as they stand after
 * base.Validate().
 */
using System;
using System.Collections.Generic;
using System.Net;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Folder;
using Unity.Attributes;
using ToadBIIdentityService;
using RALLEREXService.IDAL;

namespace RALLEREXService.BLL.Folder
{
    /// <summary>
    /// No need to differentiate from secured folder or non secured folder with move/rename action.
    /// 1. We do not check user's permission for the actions on folder move, because:
    /// (1) To create folder folders, anyone can do it, no matter it is auto create or manually create.
    /// (2) To move folder, anyone can move the folder to new destination, 
    ///     and all the content within the original folder will also be moved together with that folder.
    ///     Because the owner of parent folder means the reliability of the folder, 
    ///     if anyone can move a folder, then it will break the reliability, 
    ///     like move a secured folder out as normal folder.
    /// </summary>
    public class MoveFolderAction : BaseFolderAction<FolderProcessResponse>
    {
        private List<string> targetFolderList;
        private string targetPath = String.Empty;
        /// <summary>
        /// Used for every lookup by name and parent, and also handed to the base class by the
        /// constructor.
        /// </summary>
        private IFolderDAL SpecialFolderDal;

        [InjectionConstructor]
        public MoveFolderAction(IUserContext userContext, IFolderDAL folderDal, IFolderDAL specialFolderDal):base(specialFolderDal)
        {
            FolderDal = folderDal;
            SpecialFolderDal = specialFolderDal;
            SpecialFolderDal.UseSpecialUser = true;
            LoginUserContext = userContext;
        }

        /// <summary>
        /// Must be called before processing, because it also creates the Result that Validate and
        /// DoProcess write into.
        /// </summary>
        public void InitActionParameters(string folderPath, string targetPath)
        {
            this.action = "move";
            this.folderPath = folderPath;
            this.targetPath = targetPath;
            Result = new FolderProcessResponse(){StatusCode = HttpStatusCode.OK};
        }

        protected override bool Validate()
        {
            base.Validate();            
            
            if (String.IsNullOrWhiteSpace(targetPath))
            {
                // Set response body content and status code for rename case, when the only invalid parameter is
                // the to_path, but the from_path parameter is valid,
                Result.ResponseUrl = String.Join("/", folderList.ToArray());
                throw new RALLEREXException(string.Format("The {0} parameter is invalid", "target_path"),
                    HttpStatusCode.BadRequest);
            }

            // Validate the target path
            targetFolderList = new List<string>();
            // Fills targetFolderList with the target's segments. A false result ends validation
            // with false.
            if (!SplitAndValidateFolder(targetPath, targetFolderList, "target_path"))
                return false;

            // A target that exists as a different folder gives 409. If the folder found at the
            // target path is the source folder itself, the check passes.
            if (!CheckNoConflict(targetFolderList, folderId))
            {
                throw new RALLEREXException("Target path already exists, merge not supported by now.",
                    HttpStatusCode.Conflict);
            }

            return true;
        }

        protected override void DoProcess()
        {
            // Missing intermediate folders are created here, so the parent chain exists before any
            // rename or move.
            int target_parent_id = this.GetAndCreateParentFolder(targetFolderList);
            string target_folder_name = targetFolderList[targetFolderList.Count - 1];

            // At here, no conflict to 'CheckNoConflict' function.
            if (parentFolderId == target_parent_id)
            {
                // Names that differ only in case count as equal: nothing is renamed and the status
                // stays 200. Any other difference renames the folder in place and answers 201.
                bool renamed = false;
                // Auto rename the target folder name.
                if (!folderName.EqualsIgnoreCase(target_folder_name))
                {
                    FolderDal.RenameFolder(folderId, target_folder_name);
                    renamed = true;
                }
                
                Result.ResponseUrl = String.Join("/", targetFolderList.ToArray());
                Result.StatusCode = (renamed ? HttpStatusCode.Created : HttpStatusCode.OK);
            }
            else
            {
                // A different parent with the same name (compared case-insensitively) needs only
                // the move.
                if(folderName.EqualsIgnoreCase(target_folder_name))
                {
                    FolderDal.MoveFolder(folderId, target_parent_id);
                }
                else
                {
                    // A new GUID gives a name that cannot clash, so during the three steps the
                    // folder never carries its old name under the new parent or the new name under
                    // the old one. Example: moving a/x to b/y renames x to the GUID, moves it
                    // under b, then renames it to y.
                    string more_temp_name = Guid.NewGuid().ToString();
                    FolderDal.RenameFolder(folderId, more_temp_name);

                    FolderDal.MoveFolder(folderId, target_parent_id);
                    FolderDal.RenameFolder(folderId, target_folder_name);
                }

                Result.ResponseUrl = String.Join("/", targetFolderList.ToArray());
                Result.StatusCode = HttpStatusCode.Created;
            }
        }

        /// <summary>
        /// Walks the destination path from the top level (parent -1). Example for target a/b/c: if
        /// a exists but b does not, nothing can clash and true is returned. If a/b/c exists, the
        /// result is true only when it is the source folder.
        /// </summary>
        private bool CheckNoConflict(List<string> dest_folders_list, int source_folder_id)
        {
            int parent_id = -1;
            for (int i = 0; i < dest_folders_list.Count - 1; ++i)
            {
                var dest_folder_ent = SpecialFolderDal.GetSingle(dest_folders_list[i], parent_id, "");
                if (null == dest_folder_ent)
                {
                    return true;
                }

                parent_id = dest_folder_ent.FolderId;
            }

            var target_folder_name = dest_folders_list[dest_folders_list.Count-1];
            var folder_ent = SpecialFolderDal.GetSingle(target_folder_name, parent_id, "");
            if (null == folder_ent)
            {
                return true;
            }

            return ((int)(folder_ent.FolderId) == source_folder_id);
        }

        /// <summary>
        /// Creates each missing folder of the target path except the last segment, secured or
        /// normal to match isSecuredFolder. Returns the id of the target's parent, so a one-segment
        /// target returns -1, the top level.
        /// </summary>
        private int GetAndCreateParentFolder(List<string> targetFolderList)
        {
            int parent_id = -1;
            for (int i = 0; i < targetFolderList.Count - 1; ++i)
            {
                var dest_folder_ent = SpecialFolderDal.GetSingle(targetFolderList[i], parent_id, "");
                if (null != dest_folder_ent)
                {
                    // Existing folders come before any that are created, so this check runs
                    // before anything is written.
                    if ((int)(dest_folder_ent.FolderId) == folderId)
                    {
                        throw new RALLEREXException("The target path cannot be inside the folder being moved.",
                            HttpStatusCode.BadRequest);
                    }

                    parent_id = (int)dest_folder_ent.FolderId;
                    continue;
                }

                if (isSecuredFolder)
                {
                    FolderDal.CreateSecuredFolder(parent_id, targetFolderList[i]);
                }
                else
                {
                    FolderDal.CreateNormalFolder(parent_id, targetFolderList[i]);
                }

                // The new folder is fetched back by name and parent to learn its id. A missing
                // result is reported as 409.
                var ent_new = SpecialFolderDal.GetSingle(targetFolderList[i], parent_id, "");
                if (ent_new == null)
                {
                    throw new RALLEREXException("Failed to create folder", HttpStatusCode.Conflict);
                }

                parent_id = (int)ent_new.FolderId;
            }

            return parent_id;
        }
    }
}
