/*
 * Creates folders in one of two modes, chosen by the request's Attribute. When Attribute equals
 * "Workbook" (ignoring case), one folder is created under the given parent id and takes the
 * parent's secured, read-only, visibility and manage flags. Otherwise FolderPath is split into
 * segments, and each missing segment is created from the top level down. The request's Readonly,
 * IsSecured and SubFolders decide each new folder's kind. InitActionParameters must run first, and
 * path mode also needs the segment list that Validate builds.
 */
using RALLEREXService.BLL.Artifact;
using RALLEREXService.Entity.Folder;
using RALLEREXService.IDAL;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Net;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Common.Exception;
using Unity.Attributes;

namespace RALLEREXService.BLL.Folder
{
    public class CreateFolderAction : BaseAction<HttpStatusCode>
    {
        private FolderEntity folder;
        /// <summary>
        /// Path segments in order from the top level, filled by Validate in path mode and consumed
        /// by CreateNormalFolder.
        /// </summary>
        private List<string> folders_to_create;

        private IFolderDAL FolderDal { get; set; }

        [InjectionConstructor]
        public CreateFolderAction(IFolderDAL folderDal)
        {
            this.FolderDal = folderDal;
        }

        /// <summary>
        /// Result starts as OK; only path mode changes it, setting Created once a segment has been
        /// created.
        /// </summary>
        public void InitActionParameters(FolderEntity folder)
        {
            this.folder = folder;
            this.Result = HttpStatusCode.OK;
        }

        protected override bool Validate()
        {
            if (this.folder == null)
            {
                throw new RALLEREXException("Request body is invalid or empty", HttpStatusCode.BadRequest);
            }

            if (this.IsCreateWorkbookFolder)
            {
                // -1 is accepted, matching the id the path lookups use for the top level; anything
                // lower is rejected.
                if (folder.FolderParent < -1)
                {
                    throw new RALLEREXException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                "The {0} parameter is invalid", "parent_folder_id"),
                                HttpStatusCode.BadRequest);
                }
                if (String.IsNullOrEmpty(folder.FolderName))
                {
                    throw new RALLEREXException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                "The {0} parameter is invalid", "folder_name"), HttpStatusCode.BadRequest);
                }
                if (String.IsNullOrEmpty(folder.Owner))
                {
                    throw new RALLEREXException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                "The {0} parameter is invalid", "owner"), HttpStatusCode.BadRequest);
                }
                return true;
            }
            else
            {
                if (String.IsNullOrEmpty(this.folder.FolderPath) || String.IsNullOrWhiteSpace(this.folder.FolderPath))
                {
                    throw new RALLEREXException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                "The {0} parameter is invalid", "folder_path"),
                                HttpStatusCode.BadRequest);
                }

                this.folders_to_create = new List<string>();

                return this.CheckAndGetFolderToCreate(this.folder.FolderPath, this.folders_to_create);
            }
        }

        /// <summary>
        /// Chooses the mode for both Validate and DoProcess; a null folder counts as path mode.
        /// </summary>
        private bool IsCreateWorkbookFolder
        {
            get
            {
                return this.folder != null &&
                    "Workbook".EqualsIgnoreCase(this.folder.Attribute);
            }
        }

        protected override void DoProcess()
        {
            if (this.IsCreateWorkbookFolder)
            {
                this.CreateWorkbookFolder();
                return;
            }

            this.CreateNormalFolder();
        }

        /// <summary>
        /// Walks the segments with folder_parent_id starting at -1. An existing segment is only
        /// descended into, but if the last segment exists the whole path exists and Conflict is
        /// thrown. For "A/B/C" with only A present, B is created under A's id, then read back for
        /// its new id, and then C is created under B.
        /// </summary>
        private void CreateNormalFolder()
        {
            int folder_parent_id = -1;
            for (int i = 0; i < this.folders_to_create.Count; i++)
            {
                FolderEntity folder_entity = FolderDal.GetSingle(this.folders_to_create[i], folder_parent_id, "");
                if (folder_entity != null)
                {
                    folder_parent_id = folder_entity.FolderId;
                    // if current folder is the last one, raise exception to client
                    if(i == this.folders_to_create.Count - 1)
                    {
                        throw new RALLEREXException("Folder path already exists", HttpStatusCode.Conflict);
                    }
                    continue;
                }

                // GetSingle found no match here, yet IsSubFolderExists is still asked; if it
                // reports the name under this parent, the request fails with Conflict instead of
                // creating the folder.
                if (FolderDal.IsSubFolderExists(folder_parent_id, this.folders_to_create[i]))
                {
                    throw new RALLEREXException(string.Format(System.Globalization.CultureInfo.CurrentCulture,
                            "A folder with name '{0}' already exists, please choose another name.", 
                            folders_to_create[i]), HttpStatusCode.Conflict);
                }

                CreateFolder(this.folder, folder_parent_id, this.folders_to_create[i]);

                // Reads the folder back because the create calls return nothing; its id becomes
                // the parent of the next segment.
                FolderEntity new_folder = FolderDal.GetSingle(this.folders_to_create[i], folder_parent_id, "");

                if (new_folder == null)
                {
                    throw new RALLEREXException("Failed to create folder", HttpStatusCode.Conflict);
                }
                folder_parent_id = new_folder.FolderId;
                // Set on every creation, so a loop that finishes without throwing always leaves
                // Created.
                this.Result = HttpStatusCode.Created;
            }
        }

        /// <summary>
        /// Checks that the name is free under the parent and that the parent can be read. The new
        /// folder then copies the parent's security, read-only state, visibility and manage rights.
        /// </summary>
        private void CreateWorkbookFolder()
        {
            if (FolderDal.IsSubFolderExists(this.folder.FolderParent, this.folder.FolderName))
            {
                throw new RALLEREXException(
                        string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        "A folder with name '{0}' already exists, please choose another name.",
                        this.folder.FolderName), HttpStatusCode.Conflict);
            }

            FolderEntity parentFolder = FolderDal.GetSingle(this.folder.FolderParent, false, "");

            // A null result is reported as BadRequest, with a message covering both a missing
            // parent and one not shared with the user.
            if (parentFolder == null)
            {
                throw new RALLEREXException(
                        string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        "Folder '{0}' does not exist or is not shared with you.", this.folder.FolderParent),
                        HttpStatusCode.BadRequest);
            }

            this.folder.IsSecured = parentFolder.IsSecured;
            this.folder.Readonly = parentFolder.Readonly;
            this.folder.Visibility = parentFolder.Visibility;
            this.folder.CanManage = parentFolder.CanManage;

            this.FolderDal.CreateWorkbookFolder(this.folder);
        }

        /// <summary>
        /// Uses the same grouping as BaseFolderAction.SplitAndValidateFolder: group 1 is the first
        /// segment and the captures of group 3 are the rest, so "A/B" adds "A" then "B". Each
        /// segment passes through ValidateFolderName before it is added.
        /// </summary>
        private bool CheckAndGetFolderToCreate(string uriFolder, List<string> folders_to_create)
        {
            Match match = Regex.Match(uriFolder.Trim(), FolderUtils.FOLDER_RESTRICTION_PATTERN, RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                throw new RALLEREXException("The folder_path parameter contains invalid characters, only letters, numbers, underscore(_) are allowed, and underscore is not allowed as the first character", HttpStatusCode.BadRequest);
            }

            string folder_name = match.Groups[1].Value.Trim();
            
            if (!ValidateFolderName(folder_name))
            {
                return false;
            }

            folders_to_create.Add(folder_name);

            for (int i = 0; i < match.Groups[3].Captures.Count; i++)
            {
                folder_name = match.Groups[3].Captures[i].Value.Trim();
                if (!ValidateFolderName(folder_name))
                {
                    return false;
                }

                folders_to_create.Add(folder_name);
            }

            return true;
        }

        /// <summary>
        /// Throws BadRequest for a blank segment or one longer than 128 characters; otherwise
        /// returns true.
        /// </summary>
        private static bool ValidateFolderName(string folder_name)
        {
            if (String.IsNullOrWhiteSpace(folder_name))
            {
                throw new RALLEREXException(
                    string.Format("The {0} parameter is invalid",
                        "folder_path"), HttpStatusCode.BadRequest);
            }

            if (folder_name.Length > 128)
            {
                throw new RALLEREXException("Folder name cannot be longer than 128 characters.", HttpStatusCode.BadRequest);
            }

            return true;
        }


        private bool ExistsSecuredFolder(int parentId, string folderName)
        {
            bool hasExisted = this.FolderDal.IsSubFolderExists(parentId, folderName);
            if (hasExisted)
            {
                throw new RALLEREXException(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "A folder with name '{0}' already exists, please choose another name.",
                    folderName), HttpStatusCode.Conflict);
            }

            return hasExisted;
        }

        /// <summary>
        /// Picks one kind per segment, checking read-only first, so a segment that qualifies as
        /// read-only is created read-only even when the request is also secured.
        /// </summary>
        private void CreateFolder(FolderEntity folderInfo, int folderParentID, string folderName)
        {
            if (this.CreateReadonlyFolder(folderName, folderInfo))
            {
                this.FolderDal.CreateReadOnlyFolder(folderParentID, folderName);
            }
            else if (this.CreateSecuredFolder(folderInfo))
            {
                this.FolderDal.CreateSecuredFolder(folderParentID, folderName);
            }
            else
            {
                this.FolderDal.CreateNormalFolder(folderParentID, folderName);
            }
        }

        /// <summary>
        /// Without SubFolders, only the segment whose name equals the request's FolderName
        /// (ignoring case) is read-only, and only when Readonly is set. For "A/B" with FolderName
        /// "B", A is not read-only and B is. With SubFolders, a segment is read-only when any entry
        /// has its name and Readonly set.
        /// </summary>
        private bool CreateReadonlyFolder(string folderName, FolderEntity folderInfo)
        {
            if (folderInfo == null)
            {
                return false;
            }

            if (folderInfo.SubFolders == null || folderInfo.SubFolders.Count == 0)
            {
                return folderInfo.Readonly && folderInfo.FolderName.Equals(folderName, StringComparison.OrdinalIgnoreCase);
            }

            if (folderInfo.SubFolders.Where(a => a.FolderName.EqualsIgnoreCase(folderName) && a.Readonly).Count() > 0)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The request's IsSecured applies to every segment that is not made read-only.
        /// </summary>
        private bool CreateSecuredFolder(FolderEntity folderInfo)
        {
            if (folderInfo == null)
            {
                return false;
            }

            return folderInfo.IsSecured;
        }
    }
}
