/*
 * Deletes a folder together with everything under it. Validate runs the shared folder checks with
 * the action word "delete", then builds one DeleteArtifactAction per object in the subtree and
 * calls CanDelete on each. Every object is therefore checked before DoProcess deletes any objects,
 * and the folder itself goes last. Path splitting is overridden to accept any characters other
 * than '/'.
 */
using System.Collections.Generic;
using RALLEREXService.IDAL;
using RALLEREXService.BLL.Artifact;
using RALLEREXService.Entity.Artifact;
using ToadBIIdentityService;
using System.Text.RegularExpressions;
using System.Net;
using RALLEREXService.Common.Exception;
using Unity.Attributes;

namespace RALLEREXService.BLL.Folder
{
    public class DeleteFolderAction : BaseFolderAction<object>
    {
        private IUserDAL UserDal { get; set; }
        private IArtifactDAL ArtifactDal { get; set; }

        /// <summary>
        /// Filled by Validate with one action per object in allFolderIds; DoProcess needs this list
        /// built first.
        /// </summary>
        List<DeleteArtifactAction> deleteArtifactActions;

        [InjectionConstructor]
        public DeleteFolderAction(IUserContext userContext,
            IFolderDAL folderDal,
            IUserDAL userDal,
            IArtifactDAL artifactDal)
            :base(folderDal)
        {
            // Assigns the user's FolderDal, which the base constructor leaves unset and which its
            // visibility and manage checks use.
            this.FolderDal = folderDal;
            this.UserDal = userDal;
            this.ArtifactDal = artifactDal;
            this.LoginUserContext = userContext;
        }

        public void InitActionParameters(string folderPath)
        {
            this.folderPath = folderPath;
            this.action = "delete";
        }

        protected override bool Validate()
        {
            if (!base.Validate())
            {
                return false;
            }

            this.deleteArtifactActions = new List<DeleteArtifactAction>();

            List<ArtifactNameBase> artifacts = this.FolderDal.ListObjects(this.allFolderIds);

            foreach (ArtifactNameBase artifact in artifacts) 
            {
                // Each object is keyed by its database and object name for the artifact delete
                // action.
                string objectName = ArtifactUtils.FormatArtifactKey(artifact.DatabaseName, artifact.ObjectName);

                DeleteArtifactAction deleteArtifactAction = new DeleteArtifactAction(LoginUserContext, UserDal, ArtifactDal);
                deleteArtifactAction.InitActionParameters(objectName);
                deleteArtifactAction.CanDelete();
                this.deleteArtifactActions.Add(deleteArtifactAction);
            }

            return true;
        }

        /// <summary>
        /// EXISTS_FOLDER_PATTERN takes any characters except '/' in a segment and has no
        /// 128-character limit, so names outside the creation rules still resolve. Blank segments
        /// are still rejected.
        /// </summary>
        protected override bool SplitAndValidateFolder(string folderPath, List<string> folderList, string paramName)
        {
            Match match = Regex.Match(folderPath.Trim(), FolderUtils.EXISTS_FOLDER_PATTERN, RegexOptions.IgnoreCase);
            if (!match.Success)
            {
                throw new RALLEREXException(string.Format("Can't split the folder path of '{0}' into folders.", paramName), HttpStatusCode.BadRequest);
            }

            string folder_name = match.Groups[1].Value.Trim();
            if (string.IsNullOrWhiteSpace(folder_name))
            {
                throw new RALLEREXException(string.Format("The {0} parameter is invalid", paramName), HttpStatusCode.BadRequest);
            }

            folderList.Add(folder_name);

            for (int i = 0; i < match.Groups[3].Captures.Count; i++)
            {
                folder_name = match.Groups[3].Captures[i].Value.Trim();
                if (string.IsNullOrWhiteSpace(folder_name))
                {
                    throw new RALLEREXException(string.Format("The {0} parameter is invalid", paramName), HttpStatusCode.BadRequest);
                }

                folderList.Add(folder_name);
            }

            return true;
        }

        /// <summary>
        /// Objects are deleted before the folder id that the base Validate resolved is removed.
        /// </summary>
        protected override void DoProcess()
        { 
            foreach (DeleteArtifactAction action in this.deleteArtifactActions) 
            { 
                action.DoDelete();
            }

            this.FolderDal.DeleteFolder(this.folderId);
        }
    }
}
