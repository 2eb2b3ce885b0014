using System.ServiceModel;
using System.Threading.Tasks;
using log4net;
using RALLEREXService.BLL.ToadAutomationService;

namespace ToadComunicationService
{
    /// <summary>
    /// rallerex-automation/v1: where the hub asks the desktop automation engine (Toad) to run,
    /// stop or check its automation scripts. That engine is not installed with this server, so no
    /// script is ever running here: a run is refused, "is running" answers no (code 0) and a kill
    /// has nothing to stop (code 0).
    /// </summary>
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.PerCall, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class ToadAutomationService : IToadAutomationService
    {
        private static readonly ILog log = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        private const string NoEngine = "The Toad automation engine is not installed on this server.";

        private static Result Answer(int code, string message)
        {
            return new Result { Code = code, Message = message };
        }

        public string ExecuteAutomationScript(string automationScriptId)
        {
            log.Warn("Automation script " + automationScriptId + " not run: " + NoEngine);
            return NoEngine;
        }

        public Result DeleteScript(ScriptIdentifier scriptId) => Answer(0, "No files of script " + scriptId.ScriptId + " are kept on this server.");

        public Result TestAutomationWFC(ScriptIdentifier scriptId) => Answer(-1, NoEngine);

        public Result KillRunningScript(ScriptIdentifier scriptId) => Answer(0, "Script " + scriptId.ScriptId + " is not running.");

        public Result IsScriptRunning(ScriptIdentifier scriptId) => Answer(0, "Script " + scriptId.ScriptId + " is not running.");

        public Result GetScheduleStatus() => Answer(-1, NoEngine);

        public Result RegenerateKey() => Answer(-1, NoEngine);

        public Result CopyToadLog(ScriptIdentifier scriptId) => Answer(-1, NoEngine);

        public Result DeleteAllToadLogs() => Answer(0, "No Toad logs are kept on this server.");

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
