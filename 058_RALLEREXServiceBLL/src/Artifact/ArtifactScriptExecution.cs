/*
 * Runs an automation script. It writes an initial schedule row through IArtifactDAL and then polls
 * until the script finishes, while an automation web service reports whether the script is running
 * and kills it on cancel. StartExecution, under taskStateLock, saves the runtime variables, calls
 * SetScriptScheduleInitial and starts the base task. Execute then waits in two phases: first for
 * PREPARE to become RUNNING, then for a final database status. ScriptParams is built once and
 * carries the owner, script id and start timestamp used by the DAL calls.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Net;
using RALLEREXService.IDAL;
using RALLEREXService.BLL.ToadAutomationService;
using RALLEREXService.Entity.Artifact;
using log4net.Core;
using Newtonsoft.Json.Linq;
using ToadBIIdentityService;
using System.ServiceModel;
using System.Threading;
using RALLEREXService.BLL.Folder;
using System.Reflection;
using RALLEREXService.Entity.Folder;
using RALLEREXService.Common.Exception;
using Newtonsoft.Json;
using RALLEREXService.Entity;
using RALLEREXService.Common;
using ToadBIIdentityService.Contract.v1;
using Unity;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace RALLEREXService.BLL.Artifact
{
    public class ArtifactScriptExecution : ArtifactExecution
    {
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private ScriptParameters scriptParams;

        private string AutomationServiceURL = string.Empty;

        public ArtifactScriptExecution(IUserContext userContext, IArtifactDAL artifactDal, string artifactKey,
             bool runInBatchMode)
            : base(userContext, artifactDal, artifactKey, runInBatchMode)
        {
        }

        public bool IsRunable()
        {
            // Keys starting with "file\" or "project:" in any case, such as "PROJECT:x", are not
            // runnable.
            string artifactName = this.CurrentArtifact.Key.ToLower();
            if (artifactName.StartsWith("file\\") || artifactName.StartsWith("project:"))
            {
                return false;
            }
            return true;
        }

        private IToadAutomationService _automationServiceClient;

        public bool IsServiceAvailable()
        {
            // Also stores the URL that AutomationServiceClient reads when it is first created. If
            // this has not run by then, the client keeps the endpoint it was constructed with.
            this.AutomationServiceURL = this.ArtifactDal.GetToadAutomationServicURL();

            if (string.IsNullOrEmpty(this.AutomationServiceURL))
                return false;
            return true;
        }

        public bool IsRunningByOther()
        {
            // Any database status other than NONE counts as a run already under way.
            return GetExecutionStatusFromDB() != ExecutionStatus.NONE;
        }

        public ArtifactExecutionResult StartExecution(JObject jo_runtime_parameters)
        {
            lock (this.taskStateLock)
            {
                ArtifactExecutionResult result = this.SetArtifactExecutionResult();
                // A second start while the task runs returns the PREPARE result without starting
                // anything.
                if (this.IsTaskRunning())
                    return result;
                IninStatus();
                // An exception here propagates to the caller before StartTask, so no task is
                // started.
                this.InitScriptSchedule(jo_runtime_parameters);
                this.StartTask();

                this.UpdateArtifactExecutionResult(result);
                return result;
            }
        }

        private ScriptParameters ScriptParams
        {
            get
            {
                // ExecutionStart is taken at the first read and then kept, so a reused instance
                // sends the same value on later runs.
                if (this.scriptParams == null)
                {
                    this.scriptParams = new ScriptParameters();
                    this.scriptParams.Owner = this.Owner;
                    this.scriptParams.ScriptId = this.ObjectName;
                    this.scriptParams.ExecutionStart = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
                }
                return this.scriptParams;
            }
        }

        /// <summary>
        /// The prepare wait observes the token, and it is checked again between the two waits.
        /// </summary>
        protected override void Execute(CancellationToken t)
        {
            WaitScriptPrepareRun(t);
            t.ThrowIfCancellationRequested();
            WaitScriptRunFinish(t);
        }

        private void InitScriptSchedule(JObject jo_runtime_parameters)
        {
            // Null parameters skip writing variables; the schedule row is still initialised.
            if (jo_runtime_parameters != null)
            {
                SetScriptVariables(jo_runtime_parameters);
            }
            
            this.ArtifactDal.SetScriptScheduleInitial(this.ScriptParams);
            // NONE right after initialisation means the initial row was not set, so the start is
            // aborted.
            if (GetExecutionStatusFromDB() == ExecutionStatus.NONE)
            {
                throw new Exception(string.Format("Automation script {0} cannot set initial.", this.DisplayName));
            }
        }

        private void SetScriptVariables(JObject jo_runtime_parameters)
        {
            foreach (KeyValuePair<string, JToken> p in jo_runtime_parameters)
            {
                ArtifactVariable av = new ArtifactVariable();
                av.ScriptId = this.ObjectName;
                av.Owner = this.Owner;
                av.Name = p.Key;

                // Description, type and default value are copied from the stored rows. If several
                // rows match, the last one wins; if none match, these stay unset, and the value
                // always comes from the runtime parameter.
                var av2 = this.ArtifactDal.GetArtifactVariable(this.ObjectName, this.Owner, p.Key);
                foreach (var av2Tmp in av2)
                {
                    av.Description = av2Tmp.Description;
                    av.Type = av2Tmp.Type;
                    av.DefaultValue = av2Tmp.DefaultValue;
                }

                av.Value = p.Value;
                ArtifactDal.AddArtifactVariable(av);
            }
        }

        private void WaitScriptPrepareRun(CancellationToken t)
        {
            // total starts at 2 and grows by 2 after each roughly 2 s sleep: 4, 6, and so on up to
            // 22 on the 10th poll. From then on, a database status that has left PREPARE also
            // counts as started, which catches a script that finished before any running check saw
            // it.
            int seconds = 2;
            int total = seconds;
            // Loops until one of the checks below moves RealStatus to RUNNING, or the task is
            // canceled.
            while (RealStatus == ExecutionStatus.PREPARE)
            {
                Thread.Sleep(SecondsTimeout);
                // Cancellation is checked only after each sleep, so it takes effect up to about 2
                // s late.
                t.ThrowIfCancellationRequested();
                total = total + seconds;
                if (IsScriptRunning())
                {
                    this.RealStatus = ExecutionStatus.RUNNING;
                    log.InfoFormat("Automation script the RealStatus:{0}", this.RealStatus);
                }
                if (total > 20 && IsScriptAlreadyRan())
                {
                    this.RealStatus = ExecutionStatus.RUNNING;
                    log.InfoFormat("Automation script the RealStatus:{0}", this.RealStatus);
                }
            }
        }

        private bool IsScriptAlreadyRan()
        {
            // NONE, DONE and ERROR all count here, not just RUNNING.
            return GetExecutionStatusFromDB() != ExecutionStatus.PREPARE;
        }

        private void WaitScriptRunFinish(CancellationToken t)
        {
            // The loop ends only when a DealWith method sets both statuses to a final value. While
            // a cancel is pending, RealStatus is still RUNNING, so the loop continues until the
            // token check throws.
            while (this.StatusForClient == ExecutionStatus.RUNNING || this.RealStatus == ExecutionStatus.RUNNING)
            {
                Thread.Sleep(SecondsTimeout);
                if (!IsScriptRunning())
                {
                    ExecutionStatus status = GetExecutionStatusFromDB();
                    // Database statuses other than NONE, DONE and ERROR change nothing, so polling
                    // continues.
                    switch (status)
                    {
                        case ExecutionStatus.NONE:
                            DealWithLastRan();
                            break;
                        case ExecutionStatus.DONE:
                            DealWithDone();
                            break;
                        case ExecutionStatus.ERROR:
                            Exception ex = new Exception(string.Format("Automation script {0} failed to run.", this.DisplayName));
                            this.DealWithError(ex);
                            break;
                    }
                    log.InfoFormat("Automation script the RealStatus:{0}", this.RealStatus);
                }
                // A cancel requested earlier still throws here even if the status was just made
                // final, and DealWithCanceled then overwrites it with CANCELLED.
                t.ThrowIfCancellationRequested();
            }
        }

        private void DealWithLastRan()
        {
            string executionId = string.Empty;
            // Finds the last execution since ExecutionStartTime and reads its status. An empty
            // status or "done" gives DONE and "error" gives ERROR; any other value, or a false
            // return, leaves the status unchanged so polling continues.
            executionId = this.ArtifactDal.GetScriptLastExecuted(this.ScriptParams, this.ExecutionStartTime);
            string lastStatus = string.Empty;
            if (this.ArtifactDal.GetScriptExecutions(this.ScriptParams, executionId, out lastStatus))
            {
                if (string.IsNullOrEmpty(lastStatus))
                {
                    DealWithDone();
                }
                if (lastStatus.Equals("done", StringComparison.OrdinalIgnoreCase))
                {
                    DealWithDone();
                }
                if (lastStatus.Equals("error", StringComparison.OrdinalIgnoreCase))
                {
                    Exception ex = new Exception(string.Format("Automation script {0} failed to run.", this.DisplayName));
                    this.DealWithError(ex);
                }
            }
        }

        public ExecutionStatus GetExecutionStatusFromDB()
        {
            // Filters by the ExecutionStartTime set in IninStatus, so only the current run is
            // considered.
            return this.ArtifactDal.GetExecutionStatusFromDB(this.ScriptParams, this.ExecutionStartTime);
        }

        private bool NeedToGetErrorScriptMessage()
        {
            // Only cancelled or failed runs replace ResultMessage with the database error text.
            return this.StatusForClient == ExecutionStatus.CANCELLED || this.StatusForClient == ExecutionStatus.ERROR;
        }

        private string GetScriptErrorMessageFromDB()
        {
            return this.ArtifactDal.GetScriptErrorMessage(this.ScriptParams);
        }

        /// <summary>
        /// Created lazily and reused for the lifetime of this instance; the finally block turns any
        /// failure into a RALLEREXException with HTTP 417.
        /// </summary>
        private IToadAutomationService AutomationServiceClient
        {
            get
            {
                if (this._automationServiceClient == null)
                {
                    try
                    {
                        // Adds the handler once to a process-wide callback, so it also applies to
                        // other HTTPS calls in the process.
                        ServicePointManager.ServerCertificateValidationCallback -= new RemoteCertificateValidationCallback(bypassAllCertificateStuff);
                        ServicePointManager.ServerCertificateValidationCallback += new RemoteCertificateValidationCallback(bypassAllCertificateStuff);
                        log.InfoFormat("Toad automation service create from:{0}", AutomationServiceURL);
                        // The client is built only once per instance; later reads return the
                        // cached one.
                        ToadAutomationServiceClient client = new ToadAutomationServiceClient();
                        if (!string.IsNullOrEmpty(AutomationServiceURL))
                        {
                            client.Endpoint.Address = new EndpointAddress(AutomationServiceURL);
                        }
                        this._automationServiceClient = client;
                    }
                    finally
                    {
                        if (this._automationServiceClient == null)
                        {
                            throw new RALLEREXException("Toad automation service create failed.", HttpStatusCode.ExpectationFailed);
                        }
                    }
                }
                return this._automationServiceClient;
            }
        }

        private bool IsScriptRunning()
        {
            try
            {
                var sid = new RALLEREXService.BLL.ToadAutomationService.ScriptIdentifier()
                {
                    Owner = this.Owner,
                    ScriptId = this.ObjectName
                };
                // Blocks on the async call. A fault surfaces as an exception from Wait and is
                // handled by the catch below.
                var result = this.AutomationServiceClient.IsScriptRunningAsync(sid);
                result.Wait();
                var r = result.Result;
                log.InfoFormat("Toad Automation Service IsScriptRunning runed result: code({0}), message({1})", r.Code, r.Message);
                // Overwritten on every poll, so GetStatusMessage shows the service's latest
                // message.
                this.ResultMessage = r.Message;
                // Code 1 means the script is running; any other code counts as not running.
                return r.Code == 1;
            }
            catch (Exception ex)
            {
                log.Error("Call Toad Automation Service Client IsScriptRunning Error.", ex);
                // When the service cannot be reached, a database status that has left PREPARE but
                // is not yet final is taken as running, so polling does not stop on a transient fault.
                ExecutionStatus dbStatus = GetExecutionStatusFromDB();
                return dbStatus != ExecutionStatus.PREPARE && dbStatus != ExecutionStatus.NONE
                    && dbStatus != ExecutionStatus.DONE && dbStatus != ExecutionStatus.ERROR;
            }
        }

        private bool KillRunningScript()
        {
            if (this.AutomationServiceClient == null)
            {
                return false;
            }
            try
            {
                // The kill request carries the cancelling user and forces the kill.
                var sid = new RALLEREXService.BLL.ToadAutomationService.ScriptIdentifier()
                {
                    Owner = this.Owner,
                    ScriptId = this.ObjectName,
                    UserName = this.CancelingUser,
                    ForceToKill = true
                };
                var r = this.AutomationServiceClient.KillRunningScript(sid);
                log.InfoFormat("Toad Automation Service KillRunningScript runed result: code({0}), message({1})", r.Code, r.Message);
                this.ResultMessage = r.Message;

                //Wait it to be realy Closed.
                System.Threading.Thread.Sleep(SecondsTimeout);
                // Here code 0 means success; failures from the service call are logged and return
                // false.
                return (r.Code == 0);
            }
            catch (Exception ex)
            {
                log.Error("Failed to kill running automation script.", ex);
                return false;
            }
        }

        private static bool bypassAllCertificateStuff
          (object sender, X509Certificate cert, X509Chain chain, SslPolicyErrors error)
        {
            // Rejects any certificate that has a policy error. Otherwise it accepts the
            // certificate only while the local time is before its expiration date, as parsed by
            // DateTime.Parse.
            if (error != SslPolicyErrors.None)
            {
                return false;
            }
            DateTime expDate = DateTime.Parse(cert.GetExpirationDateString());
            return DateTime.Now < expDate;
        }

        public override string GetStatusMessage()
        {
            string message = base.GetStatusMessage();
            if (this.NeedToGetErrorScriptMessage())
            {
                // For CANCELLED or ERROR, the database error message replaces the stored
                // ResultMessage.
                message = this.GetScriptErrorMessageFromDB();
            }
            return message;
        }

        protected override void DealWithCanceled()
        {
            // The kill is attempted before the status becomes CANCELLED, and its result is
            // ignored.
            this.KillRunningScript();
            base.DealWithCanceled();
        }

        protected override bool IsCancelable()
        {
            return base.IsCancelable();
        }
    }
}
