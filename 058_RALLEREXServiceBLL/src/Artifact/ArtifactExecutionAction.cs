/*
 * Starts one automation script or workbook run. InitActionParameters stores the artifact key, the
 * raw parameter JSON and the batch flag. Validate refuses when the shared ArtifactExecutionManager
 * singleton already holds a running or cancelling run for the key, then checks that the script
 * exists, can run from the web console, has a service address and is not run by someone else, and
 * parses the parameters. Only after every check passes does it register a new
 * ArtifactScriptExecution in the manager. DoProcess looks that same entry up by key, starts it and
 * records an EXECUTE access entry, so it relies on Validate having registered it first.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using RALLEREXService.Entity.Artifact;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Unity.Attributes;
using ToadBIIdentityService;
using RALLEREXService.IDAL;
using RALLEREXService.Common.Exception;
using RALLEREXService.Common;

namespace RALLEREXService.BLL.Artifact
{
    public class ArtifactExecutionAction : BaseArtifactAction<ArtifactExecutionResult>
    {
        /// <summary>
        /// Request parameters; only its parameters string is read, and only in
        /// IsValidParametersForScript.
        /// </summary>
        protected ScriptParams scriptParameters;
        /// <summary>
        /// Parsed parameter object passed to StartExecution. It is set only when the parameter
        /// string is non-blank, so otherwise it keeps its earlier value, which is null for a new
        /// action.
        /// </summary>
        private JObject jo_automation_parameters;
        /// <summary>
        /// Passed to the ArtifactScriptExecution constructor. BatchRunScriptsAction sets it to
        /// true.
        /// </summary>
        private bool _runInBatchMode;

        [InjectionConstructor]
        public ArtifactExecutionAction(IUserContext userContext, IUserDAL userDal, IArtifactDAL artifactDal)
            : base(userContext, userDal, artifactDal)
        {
        }

        public void InitActionParameters(string artifactKey,ScriptParams scriptParameters, bool runInBatchMode = false)
        {
            InitBaseActionParameters(artifactKey);
            this.scriptParameters = scriptParameters;
            // The status and refresh actions leave the inherited isNeedCheckManage flag as it is,
            // but running a script clears it.
            this.isNeedCheckManage = false;
            _runInBatchMode = runInBatchMode;
        }

        protected override void SetSupportedTypes()
        {
            SupportedTypes = new List<string>() { "SCRIPT", "WORKBOOK" };
        }

        protected override bool Validate()
        {
            // The manager entry is checked before base validation, so a live or cancelling run is
            // reported first, as 403 or 409, even when other checks would also fail.
            if (ArtifactExecutionManager.Instance.ArtifactExecutionExists(artifactKey))
            {
                ArtifactScriptExecution runningExecution = (ArtifactScriptExecution )ArtifactExecutionManager.Instance[artifactKey];
                if (runningExecution.IsRunning)
                {
                    throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Automation script '{0}' is already running.", runningExecution.DisplayName), System.Net.HttpStatusCode.Forbidden);
                }
                if (runningExecution.IsCancelling)
                {
                    throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Automation script '{0}' is being cancelled. You can run it again after this running task has been cancelled.", runningExecution.DisplayName), System.Net.HttpStatusCode.Conflict);
                }
            }

            if (!base.Validate())
            {
                return false;
            }

            if (!ExistInToadAutomation())
            {
                throw new RALLEREXException("This script does not exist.", HttpStatusCode.NotFound);
            }

            // A new execution object is built on every call. It reaches the shared manager only at
            // the end, so a failed check leaves no new entry behind.
            var artifactExecution = new ArtifactScriptExecution(LoginUserContext, ArtifactDal, artifactKey, _runInBatchMode);
            if (!artifactExecution.IsRunable())
            {
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture,"Automation script '{0}' is not runnable through web console. Please open the file in Toad Data Point.", artifactExecution.DisplayName), HttpStatusCode.Forbidden);
            }

            if (!artifactExecution.IsServiceAvailable())
            {
                throw new RALLEREXException("Toad automation service base address is not config.\n\nPlease contact the administrator.", HttpStatusCode.Forbidden);
            }

            if (artifactExecution.IsRunningByOther())
            {
                throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "Automation script '{0}' is already running.", artifactExecution.DisplayName), HttpStatusCode.Forbidden);
            }
            // Throws on bad input, so in practice this branch never returns false.
            if (!IsValidParametersForScript())
            {
                return false;
            }

            // From here on the key maps to this execution, and DoProcess and the status and cancel
            // actions look it up by artifactKey.
            ArtifactExecutionManager.Instance.AddArtifactExecution(artifactExecution);

            return true;
        }

        protected override void DoProcess()
        {
            // The cast assumes that the entry Validate added is still present for this key.
            ArtifactScriptExecution artifactExecution = (ArtifactScriptExecution)ArtifactExecutionManager.Instance[artifactKey];
            Result = artifactExecution.StartExecution(jo_automation_parameters);

            AddAccessHistoryForArtifact(databaseName, objectName);
        }

        private bool ExistInToadAutomation()
        {
            return ArtifactDal.AutomationScriptExists(objectName, owner);
        }

        /// <summary>
        /// Returns true or throws 400. Blank or whitespace input skips parsing entirely.
        /// </summary>
        private bool IsValidParametersForScript()
        {
            if (!string.IsNullOrWhiteSpace(scriptParameters.parameters))
            {
                try
                {
                    // The text must be a JSON object: "{\"a\":1}" parses, but "[1]" or plain text
                    // throws a JsonException and becomes a 400.
                    jo_automation_parameters = JObject.Parse(scriptParameters.parameters);
                }
                catch (JsonException)
                {
                    throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "The value of request parameter '{0}' is invalid.", "automation_script_parameters"), HttpStatusCode.BadRequest);
                }

                // The injection check runs only after the text has parsed, and it uses the same
                // 400 message as the parse failure.
                if (Utils.IsStripSQLInjection(scriptParameters.parameters))
                {
                    throw new RALLEREXException(string.Format(CultureInfo.CurrentCulture, "The value of request parameter '{0}' is invalid.", "automation_script_parameters"), HttpStatusCode.BadRequest);
                }
            }
            
            return true; 
        }

        private void AddAccessHistoryForArtifact(string database, string objectName)
        {
            // The script name fills both ObjectName and SubObjectName.
            ArtifactAccessEntity accessEntity = new ArtifactAccessEntity
            {
                DatabaseName = database,
                ObjectName = objectName,
                SubObjectName = objectName,
                Operation = "EXECUTE"
            };
            ArtifactDal.AddAccessHistoryForArtifact(accessEntity);
        }
    }
}
