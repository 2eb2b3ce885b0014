/*
 * Cancels a running script or workbook. Validate requires the base checks to pass and the
 * inherited IsScriptRunning to be true, and throws 403 otherwise. When ArtifactExecutionManager
 * holds an execution for the key, DoProcess cancels through it in the user's name and reports the
 * execution's own status and message. When the manager has no entry, for example for a run it does
 * not track, DoProcess asks the remote automation service to force-kill the script by owner and
 * key, then reports CANCELLED with the service's message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.ServiceModel;
using System.Threading;
using RALLEREXService.BLL.ToadAutomationService;
using RALLEREXService.Entity.Artifact;
using ToadBIIdentityService;
using RALLEREXService.IDAL;
using Unity.Attributes;
using RALLEREXService.Common.Exception;

namespace RALLEREXService.BLL.Artifact
{
    public class ArtifactExecutionCancelAction : BaseArtifactAction<ArtifactExecutionResult>
    {

        [InjectionConstructor]
        public ArtifactExecutionCancelAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal)
            : base(userContext, userDal, artifactDal)
        {
        }

        public void InitActionParameters(string artifactKey)
        {
            InitBaseActionParameters(artifactKey);
            // Cancelling, like running, clears the inherited manage check flag.
            this.isNeedCheckManage = false;
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string>() { "SCRIPT", "WORKBOOK" };
        }

        protected override bool Validate()
        {
            // If base.Validate returns false, the method returns false. The running check
            // only applies when the base check passes.
            if (base.Validate())
            {
                if (!IsScriptRunning)
                {
                    // Example: objectType "SCRIPT" and name "daily" give "The script daily is not
                    // running. It can't be canceled."
                    throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "The {0} {1} is not running. It can't be canceled.", objectType.ToLower(CultureInfo.InvariantCulture), objectName), System.Net.HttpStatusCode.Forbidden);
                }
                return true;
            }
            return false;
        }

        protected override void DoProcess()
        {
            ArtifactExecutionResult result = new ArtifactExecutionResult();

            ArtifactExecution artifactExecution = ArtifactExecutionManager.Instance[artifactKey];
            // A null entry means this service is not tracking the run, so control goes to the
            // remote kill path below.
            if (artifactExecution != null)
            {
                artifactExecution.CancelExecution(LoginUserContext.UserName);
                
                result.Message = artifactExecution.GetStatusMessage();
                // The status enum name is upper-cased with the invariant culture for the client.
                result.Status = artifactExecution.StatusForClient.ToString().ToUpper(CultureInfo.InvariantCulture);
                result.ObjectName = objectName;
                result.ObjectType = objectType;
            }
            else
            {
                // ForceToKill is set on the identifier sent to the kill call, and the logged-in
                // user goes along as the requester.
                ScriptIdentifier id = new ScriptIdentifier
                {
                    Owner = artifact.Owner,
                    ScriptId = artifact.Key,
                    UserName = LoginUserContext.UserName,
                    ForceToKill = true
                };

                string toadAutomationServicURL = ArtifactDal.GetToadAutomationServicURL();

                using (ToadAutomationServiceClient client = new ToadAutomationServiceClient())
                {
                    // The address stored through ArtifactDal replaces whatever endpoint address
                    // the client starts with, and the using block disposes the client afterwards.
                    client.Endpoint.Address = new EndpointAddress(toadAutomationServicURL);
                    ToadAutomationService.Result cancelResult = client.KillRunningScript(id);
                    Thread.Sleep(2000);  // workaround to make task is killed before launching the refresh action which will check if task is running based on queued task info
                    // Reported as CANCELLED whatever the returned Result says; only its Message is
                    // passed through.
                    result.Status = ExecutionStatus.CANCELLED.ToString();
                    result.Message = cancelResult.Message;
                    result.ObjectName = objectName;
                    result.ObjectType = objectType;
                }
            }

            Result = result;
        }
    }
}
