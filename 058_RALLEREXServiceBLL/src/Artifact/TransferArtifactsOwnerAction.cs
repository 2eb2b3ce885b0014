/*
 * Transfers a batch of artifacts to one new owner. Validate checks once that the caller is an
 * administrator and that the new owner exists and is enabled. DoProcess then reuses a single
 * TransferArtifactOwnerAction with those two checks switched off, re-initialising it for each
 * artifact before calling Process. One artifact's failure does not stop the others.
 */
using System.Net;
using ToadBIIdentityService;
using RALLEREXService.Common.Exception;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{

    /// <summary>
    /// Action entity for TransferOwner artifact.
    /// </summary>
    public class TransferArtifactsOwnerAction : RALLEREXService.BLL.BaseAction<object>
    {
        /// <summary>
        /// Holds NewOwner and the list of database and object names; set by InitActionParameters
        /// and read in both Validate and DoProcess.
        /// </summary>
        private ArtifactsTransferOwner artifacts;
        private IFolderDAL FolderDal { get; set; }
        private IAuditLogDAL AuditLogDal { get; set; }
        private IUserDAL UserDal { get; set; }
        private IArtifactDAL ArtifactDal { get; set; }


        [InjectionConstructor]
        public TransferArtifactsOwnerAction(IUserContext userContext, IUserDAL userDal,
            IArtifactDAL artifactDal,
            IAuditLogDAL auditLogDal,
            IFolderDAL folderDal)
        {
            UserDal = userDal;
            ArtifactDal = artifactDal;
            this.LoginUserContext = userContext;
            this.AuditLogDal = auditLogDal;
            this.FolderDal = folderDal;
        }

        public void InitActionParameters(ArtifactsTransferOwner artifacts)
        {
            this.artifacts = artifacts;
        }

        protected override bool Validate()
        {
            ArtifactUtils.OnlyAdministratorCanTransferOwner(LoginUserContext, UserDal);
            ArtifactUtils.IsNewOwnerExistsAndEnabled(artifacts.NewOwner, UserDal);

            return true;
        }

        protected override void DoProcess()
        {
            TransferArtifactOwnerAction action = new TransferArtifactOwnerAction(LoginUserContext,
                UserDal, ArtifactDal, AuditLogDal, FolderDal);
            // Both checks already ran in this Validate, so they are not repeated for every item.
            action.isNeedCheckOperationRight = false;
            action.isNeedCheckNewOwner = false;

            // Items that fail with RALLEREXException are counted and their messages joined with "<br>";
            // the rest still transfer.
            string errorMsg = string.Empty;
            int successCount = 0;
            int failedCount = 0;
            foreach (var item in artifacts.Artifacts)
            {
                try
                {
                    string artifactKey = ArtifactUtils.FormatArtifactKey(item.DatabaseName, item.ObjectName);
                    action.InitActionParameters(artifactKey, artifacts.NewOwner);
                    action.Process();
                    successCount++;
                }
                catch (RALLEREXException ex)
                {
                    // Only RALLEREXException is caught; any other exception leaves the loop and
                    // skips the summary below.
                    failedCount++;
                    errorMsg = errorMsg + "<br>" + ex.Message;
                }
            }

            // Any failure raises Conflict after all items were tried, e.g. 5 items with 2 failures
            // give 'A total of 3 ... there are 2 object(s) failed.<br>msg1<br>msg2'; an empty list
            // raises nothing.
            if (!string.IsNullOrEmpty(errorMsg))
                throw new RALLEREXException(string.Format("A total of {0} object(s) were transferred owner, there are {1} object(s) failed.{2}",
                    successCount, failedCount, errorMsg), HttpStatusCode.Conflict);

        }
    }
}
