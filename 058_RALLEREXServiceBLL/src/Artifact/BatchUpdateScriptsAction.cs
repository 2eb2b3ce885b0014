/*
 * Applies one batch of admin edits to a set of scripts: a new run-as credential, a new owner, and
 * new connection settings, in that order. Each step hands its work to a separate action and
 * catches that action's RALLEREXException. A failed step therefore adds to the error text and the
 * later steps still run. The success and error texts build up in two shared fields and are copied
 * to the result only at the end. CheckBatchUpdateScriptsParamsAction runs the same owner and
 * credential checks without making any change.
 */
using log4net;
using System;
using System.Linq;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common.Extensions;
using RALLEREXService.Entity;
using RALLEREXService.Entity.Artifact;
using RALLEREXService.IDAL;
using ToadBIIdentityService;
using Unity.Attributes;

namespace RALLEREXService.BLL.Artifact
{
    public class BatchUpdateScriptsAction : BaseAction<UpdateScriptsResult>
    {
        /// <summary>
        /// Set by InitActionParameters; Validate and every update step read it, so
        /// InitActionParameters must run first.
        /// </summary>
        private UpdateScriptsParams scriptsParams;

        private IUserDAL UserDal { get; set; }

        private IVersionDAL VersionDal { get; set; }

        private IFolderDAL FolderDal { get; set; }

        private IArtifactDAL ArtifactDal { get; set; }

        private IAuditLogDAL AuditLogDal { get; set; }

        private ISetting SettingDal { get; set; }

        /// <summary>
        /// Grows across the three update steps as `&lt;br&gt;`-separated text and becomes
        /// Result.ErrorMsg at the end of DoProcess.
        /// </summary>
        private string errMsg = string.Empty;

        private string sucMsg = string.Empty;

        [InjectionConstructor]
        public BatchUpdateScriptsAction(
            IUserContext userContext,
            IUserDAL userDal,
            IArtifactDAL artifactDal,
            IAuditLogDAL auditLogDal,
            IFolderDAL folderDal,
            IVersionDAL versionDal,
            ISetting settingDal)
        {
            this.UserDal = userDal;
            this.ArtifactDal = artifactDal;
            this.LoginUserContext = userContext;
            this.AuditLogDal = auditLogDal;
            this.FolderDal = folderDal;
            this.VersionDal = versionDal;
            this.SettingDal = settingDal;
        }

        /// <summary>
        /// Also creates a fresh result. The message fields are not cleared here, so a reused
        /// instance carries over earlier messages.
        /// </summary>
        public void InitActionParameters(
            UpdateScriptsParams scriptsParams)
        {
            this.scriptsParams = scriptsParams;
            Result = new UpdateScriptsResult();
        }

        protected override bool Validate()
        {
            // The admin check comes before the owner and credential checks, so a non-admin gets
            // Forbidden before any user lookup is made.
            if (!IsLoginUserAdmin())
            {
                throw new RALLEREXException("Only administrator can upadte script.", System.Net.HttpStatusCode.Forbidden);
            }
            
            if (!string.IsNullOrEmpty(scriptsParams.NewOwner))
            {
                // The return value is discarded. The call matters here only for any exception it
                // raises.
                ArtifactUtils.IsNewOwnerExistsAndEnabled(scriptsParams.NewOwner, UserDal);
            }

            // Credentials whose user was not edited skip the user check but are still applied in
            // UpdateScriptNewCredential.
            if (scriptsParams.NewCredential != null && scriptsParams.NewCredential.EditedUser)
            {
                SaveArifactAuthenticationAction saveCredentialAction = new SaveArifactAuthenticationAction(this.LoginUserContext, ArtifactDal);
                saveCredentialAction.CheckUser(scriptsParams.NewCredential);
            }

            return true;
        }

        protected override void DoProcess()
        {
            // The step order fixes the order of the joined messages. A RALLEREXException in one
            // step does not stop the next one, but any other exception type ends DoProcess before
            // the result messages are set.
            UpdateScriptNewCredential();
            UpdateScriptNewOwner();
            UpdateScriptConnections();
            Result.SuccessMsg = sucMsg;
            Result.ErrorMsg = errMsg;
        }

        private void UpdateScriptNewOwner()
        {
            if (string.IsNullOrEmpty(scriptsParams.NewOwner))
            {
                return;
            }

            ArtifactsTransferOwner transferOwnerParam = new ArtifactsTransferOwner()
            {
                NewOwner = scriptsParams.NewOwner,
                Artifacts = scriptsParams.Artifacts,
            };

            try
            {
                TransferArtifactsOwnerAction transferAction = new TransferArtifactsOwnerAction(this.LoginUserContext, UserDal, ArtifactDal, AuditLogDal, FolderDal);
                transferAction.InitActionParameters(transferOwnerParam);
                transferAction.Process();
                // The count is the number of requested artifacts, not a count checked after the
                // transfer.
                sucMsg = AppendMessage(sucMsg, string.Format("A total of {0} script(s) were transferred owner.", scriptsParams.Artifacts.Count));
            }
            catch (RALLEREXException ex)
            {
                errMsg = AppendMessage(errMsg, ex.Message);
            }
        }

        private void UpdateScriptNewCredential()
        {
            if (scriptsParams.NewCredential == null)
            {
                return;
            }

            // Every selected artifact gets the same credential in one nested action, so it either
            // succeeds or fails as a whole.
            ScriptsRunAsCredential updateCredentialParam = new ScriptsRunAsCredential()
            {
                NewCredential = scriptsParams.NewCredential,
                Artifacts = scriptsParams.Artifacts,
            };

            try
            {
                UpdateScriptsRunAsCredentialAction updateAction = new UpdateScriptsRunAsCredentialAction(LoginUserContext, UserDal, ArtifactDal);
                updateAction.InitActionParameters(updateCredentialParam);
                updateAction.Process();
                sucMsg = AppendMessage(sucMsg, string.Format("A total of {0} script(s) were updated credential.", scriptsParams.Artifacts.Count));
            }
            catch (RALLEREXException ex)
            {
                errMsg = AppendMessage(errMsg, ex.Message);
            }
        }

        private void UpdateScriptConnections()
        {
            // A null list and an empty list both skip this step and add no message.
            if (scriptsParams.NewConnections == null || scriptsParams.NewConnections.Count == 0)
            {
                return;
            }

            string errorMsg = string.Empty;
            int numSuccess = 0;
            int numFail = 0;

            foreach (ScriptConnectionInfo connInfo in scriptsParams.NewConnections)
            {
                try
                {
                    // Each connection gets its own action, so one failure leaves the other
                    // connections to be updated. For example, three connections with one failure
                    // give 2 successes, 1 failure and one `<br>` error line.
                    UpdateScriptConnectionAction updateAction = new UpdateScriptConnectionAction(VersionDal, SettingDal, ArtifactDal);
                    updateAction.InitActionParameters(connInfo);
                    updateAction.Process();
                    numSuccess++;
                }
                catch (RALLEREXException ex)
                {
                    numFail++;
                    errorMsg += "<br>" + ex.Message;
                }
            }

            // A single failure turns the whole summary into an error message that holds the
            // success count too, e.g. "A total of 2 connection(s) were updated, there are 1
            // connection(s) failed.<br>reason".
            if (!string.IsNullOrEmpty(errorMsg))
            {
                string appendErrMsg = string.Format("A total of {0} connection(s) were updated, there are {1} connection(s) failed.{2}", numSuccess, numFail, errorMsg);
                errMsg = AppendMessage(errMsg, appendErrMsg);
            }
            else
            {
                sucMsg = AppendMessage(sucMsg, string.Format("A total of {0} connection(s) were updated.", numSuccess));
            }
        }

        /// <summary>
        /// Joins with `&lt;br&gt;` only when text is already present: "" plus "A" gives "A", and
        /// "A" plus "B" gives "A&lt;br&gt;B".
        /// </summary>
        private string AppendMessage(string oldMsg, string newMsg)
        {
            if (!string.IsNullOrEmpty(oldMsg))
            {
                oldMsg += "<br>" + newMsg;
            }
            else
            {
                oldMsg += newMsg;
            }

            return oldMsg;
        }

    }

    /// <summary>
    /// Runs the owner and credential checks of the batch update without the admin check and without
    /// changing anything. Result becomes true once validation lets DoProcess run.
    /// </summary>
    public class CheckBatchUpdateScriptsParamsAction : BaseAction<bool>
    {
        private UpdateScriptsParams scriptsParams;

        private IUserDAL UserDal { get; set; }

        private IArtifactDAL ArtifactDal { get; set; }


        [InjectionConstructor]
        public CheckBatchUpdateScriptsParamsAction(
            IUserContext userContext,
            IArtifactDAL artifactDal,
            IUserDAL userDal
            )
        {
            this.LoginUserContext = userContext;
            this.ArtifactDal = artifactDal;
            this.UserDal = userDal;
        }

        public void InitActionParameters(
            UpdateScriptsParams scriptsParams)
        {
            this.scriptsParams = scriptsParams;
            Result = false;
        }

        protected override bool Validate()
        {
            // Null parameters have nothing to check and count as valid.
            if (scriptsParams == null)
            {
                return true;
            }

            if (!string.IsNullOrEmpty(scriptsParams.NewOwner))
            {
                ArtifactUtils.IsNewOwnerExistsAndEnabled(scriptsParams.NewOwner, UserDal);
            }

            if (scriptsParams.NewCredential != null && scriptsParams.NewCredential.EditedUser)
            {
                SaveArifactAuthenticationAction saveCredentialAction = new SaveArifactAuthenticationAction(this.LoginUserContext, ArtifactDal);
                saveCredentialAction.CheckUser(scriptsParams.NewCredential);
            }

            return true;
        }

        protected override void DoProcess()
        {
            Result = true;
        }

    }
}
