/*
 * Answers the automation WCF contract by passing each request to the static Monitor calls and
 * wrapping the outcome in a Result that holds a code and a message. DeleteScript and
 * KillRunningScript catch any exception, log it with the owner and script id, and answer -1 with
 * the exception's message. IsScriptRunning, GetScheduleStatus and RegenerateKey let exceptions
 * reach the caller instead. ExecuteAutomationScript, CopyToadLog and DeleteAllToadLogs never touch
 * Monitor and return fixed answers. Each Async method runs its synchronous twin and hands back an
 * already completed task.
 */
using System;
using System.ServiceModel;
using System.Threading.Tasks;
using log4net;
using RALLEREXService.BLL.ToadAutomationService;
using Toad.Scheduler;

namespace ToadComunicationService
{
    /// <summary>
    /// rallerex-automation/v1: where the hub (the BLL's script runs and cancels, the script monitor)
    /// and the desktop hub client ask the scheduler plug-in that runs the automation scripts in this
    /// process whether a script is running, to kill it, to drop its files, and whether the scheduler
    /// reaches the hub database. Codes: IsScriptRunning 1 = running, 0 = not; the others 0 = done,
    /// -1 = failed (the message says why).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ToadAutomationService : IToadAutomationService
    {
        /// <summary>
        /// One logger, named after this class, is shared by every per-call instance.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// ExecuteAutomationScript logs this text and returns it in place of starting a script, so
        /// that caller gets a string rather than a Result code.
        /// </summary>
        private const string NotHere = "Scripts run on their schedule here: the scheduler starts a script when it is due.";

        private static Result Answer(int code, string message)
        {
            return new Result { Code = code, Message = message };
        }

        /// <summary>
        /// Builds the -1 answer for a caught exception. The log line carries the operation name,
        /// "owner.scriptId" and the full exception, while the caller sees only ex.Message. For
        /// example, what "DeleteScript" with owner "A" and id "S1" logs "DeleteScript failed for
        /// A.S1".
        /// </summary>
        private static Result Failed(string what, ScriptIdentifier scriptId, Exception ex)
        {
            log.Error(what + " failed for " + scriptId.Owner + "." + scriptId.ScriptId, ex);
            return new Result { Code = -1, Message = ex.Message };
        }

        /// <summary>
        /// The script is never started here: the request is logged as a warning and NotHere is
        /// returned.
        /// </summary>
        public string ExecuteAutomationScript(string automationScriptId)
        {
            log.Warn("Automation script " + automationScriptId + " not started on request: " + NotHere);
            return NotHere;
        }

        public Result DeleteScript(ScriptIdentifier scriptId)
        {
            try
            {
                // ForceToKill and UserName pass straight through to Monitor, and any exception it
                // throws becomes a -1 answer in the catch below.
                Monitor.DeleteScriptFromServer(scriptId.Owner, scriptId.ScriptId, scriptId.ForceToKill, scriptId.UserName);
                return Answer(0, "Script " + scriptId.ScriptId + " deleted from the server.");
            }
            catch (Exception ex)
            {
                return Failed("DeleteScript", scriptId, ex);
            }
        }

        /// <summary>
        /// Reads neither the scheduler nor scriptId, so a 0 answer only shows that the endpoint is
        /// reachable.
        /// </summary>
        public Result TestAutomationWFC(ScriptIdentifier scriptId) => Answer(0, "The automation service answers.");

        public Result KillRunningScript(ScriptIdentifier scriptId)
        {
            try
            {
                // A script that is not running counts as success with code 0, so a repeated kill
                // request does not fail.
                if (!Monitor.IsScriptRunning(scriptId.Owner, scriptId.ScriptId))
                {
                    return Answer(0, "Script " + scriptId.ScriptId + " is not running.");
                }
                // Here the user name comes first, whereas IsScriptRunning and
                // DeleteScriptFromServer take the owner first.
                Monitor.KillRunningScript(scriptId.UserName, scriptId.Owner, scriptId.ScriptId);
                log.Info("Script " + scriptId.Owner + "." + scriptId.ScriptId + " killed by " + scriptId.UserName);
                return Answer(0, "Script " + scriptId.ScriptId + " was stopped.");
            }
            catch (Exception ex)
            {
                return Failed("KillRunningScript", scriptId, ex);
            }
        }

        /// <summary>
        /// There is no try/catch here, so an exception from Monitor reaches the WCF caller as a
        /// fault rather than as a -1 Result.
        /// </summary>
        public Result IsScriptRunning(ScriptIdentifier scriptId)
        {
            bool running = Monitor.IsScriptRunning(scriptId.Owner, scriptId.ScriptId);
            return Answer(running ? 1 : 0, "Script " + scriptId.ScriptId + (running ? " is running." : " is not running."));
        }

        public Result GetScheduleStatus()
        {
            string message;
            // When the status call returns false, the message it filled in becomes the text of the
            // -1 answer.
            return Monitor.GetSchedulerStatus(out message) ? Answer(0, "The scheduler is running.") : Answer(-1, message);
        }

        public Result RegenerateKey()
        {
            // The answer is 0 whenever this call returns, so a failure shows only as an exception.
            Monitor.ForceInitPublicKey();
            return Answer(0, "The scheduler's key is in place.");
        }

        /// <summary>
        /// This always answers -1 because no log is kept, while DeleteAllToadLogs answers 0 because
        /// there is nothing to remove.
        /// </summary>
        public Result CopyToadLog(ScriptIdentifier scriptId) => Answer(-1, "No Toad log is kept for " + scriptId.ScriptId + " on this server.");

        public Result DeleteAllToadLogs() => Answer(0, "No Toad logs are kept on this server.");

        /// <summary>
        /// Task.FromResult takes a value that is already computed, so the synchronous method runs
        /// fully on the calling thread before the completed task is returned.
        /// </summary>
        public Task<string> ExecuteAutomationScriptAsync(string automationScriptId) => Task.FromResult(ExecuteAutomationScript(automationScriptId));

        public Task<Result> DeleteScriptAsync(ScriptIdentifier scriptId) => Task.FromResult(DeleteScript(scriptId));

        public Task<Result> TestAutomationWFCAsync(ScriptIdentifier scriptId) => Task.FromResult(TestAutomationWFC(scriptId));

        public Task<Result> KillRunningScriptAsync(ScriptIdentifier scriptId) => Task.FromResult(KillRunningScript(scriptId));

        public Task<Result> IsScriptRunningAsync(ScriptIdentifier scriptId) => Task.FromResult(IsScriptRunning(scriptId));

        public Task<Result> GetScheduleStatusAsync() => Task.FromResult(GetScheduleStatus());

        public Task<Result> RegenerateKeyAsync() => Task.FromResult(RegenerateKey());

        public Task<Result> CopyToadLogAsync(ScriptIdentifier scriptId) => Task.FromResult(CopyToadLog(scriptId));

        public Task<Result> DeleteAllToadLogsAsync() => Task.FromResult(DeleteAllToadLogs());
    }
}
