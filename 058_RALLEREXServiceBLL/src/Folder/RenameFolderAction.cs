/*
 * Renames a folder by id after checking the new name and the caller's rights; InitActionParameters
 * must supply the id and name first. Validate checks the input before touching the data layer. It
 * then loads the folder, requires manage rights, and rejects a name already used by a sibling.
 * DoProcess only writes the new name.
 */
using System.Net;
using System.Text.RegularExpressions;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity.Folder;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Folder
{
    public class RenameFolderAction : BaseAction<object>
    {
        private IFolderDAL FolderDal { get; set; }
        private int folderId;
        private string folderName;

        [InjectionConstructor]
        public RenameFolderAction(IFolderDAL folderDal)
        {
            FolderDal = folderDal;
        }

        public void InitActionParameters(int folderId, string folderName)
        {
            this.folderId = folderId;
            this.folderName = folderName;
        }

        protected override bool Validate()
        {
            if (folderId <= 0)
            {
                throw new RALLEREXException(string.Format("The specified folder ID '{0}' does not exist", folderId), HttpStatusCode.BadRequest);
            }

            if (string.IsNullOrEmpty(folderName))
            {
                throw new RALLEREXException("The foldername parameter is empty.", HttpStatusCode.BadRequest);
            }

            if(folderName.Length > 128)
            {
                throw new RALLEREXException("Folder name cannot be longer than 128 characters.", HttpStatusCode.BadRequest);
            }

            // The pattern allows ASCII letters, digits and underscores, with no leading
            // underscore: "tmp_1" passes, while "_tmp" and "my folder" fail.
            if (!Regex.Match(folderName, "^(?!_)[A-Za-z0-9_]+$", RegexOptions.IgnoreCase).Success)
            {
                throw new RALLEREXException("Only letters, numbers, and underscores are allowed in the folder name." +
                    "Underscores are not allowed as the first character.", HttpStatusCode.BadRequest);
            }

            // An id that is not found here gives 404, whereas a non-positive id was already
            // rejected with 400.
            var folder = FolderDal.GetSingle(folderId, true, "");
            if (folder == null)
            {
                throw new RALLEREXException(string.Format("The specified folder ID '{0}' does not exist", folderId), HttpStatusCode.NotFound);
            }

            if (!folder.IsManager)
            {
                throw new RALLEREXException(string.Format("You do not have manage rights to {0} the folder '{1}'", "rename", folder.FolderName), HttpStatusCode.Forbidden);
            }

            // A name equal apart from case returns false instead of throwing, so renaming "Sales"
            // to "sales" writes nothing.
            if (folder.FolderName.EqualsIgnoreCase(folderName))
            {
                return false;
            }

            // Uniqueness is checked only among siblings, the children of the folder's own parent.
            if (FolderDal.IsSubFolderExists(folder.FolderParent, folderName))
            {
                throw new RALLEREXException(string.Format("A folder with name '{0}' already exists, please choose another name.", folderName), HttpStatusCode.Conflict);
            }

            return true;
        }

        protected override void DoProcess()
        {
            FolderDal.RenameFolder(folderId, folderName);
        }
    }
}
