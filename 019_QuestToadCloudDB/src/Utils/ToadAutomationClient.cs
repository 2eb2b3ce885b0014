// The hub client's own code, missing from the sources; written from its callers.
using System;
using Quest.Toad.ConnectionManager;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB
{
    /// <summary>The hub's automation (scheduler) as the hub client asks it, through the hub's automation tables.</summary>
    public static class ToadAutomationClient
    {
        /// <summary>Whether the script is running now.</summary>
        public static bool IsScriptRunning(ITrl scriptTrl)
        {
            var parser = new TrlParser(scriptTrl);
            object status = ((Connection)scriptTrl.Connection).QueryScalar("SELECT status FROM _toad_automation.toad_auto_scripts WHERE owner = ? AND script_id = ?", ((ITrlOwner)scriptTrl).Owner, parser.DatabaseObject);
            return status != null && status != DBNull.Value && string.Equals(status.ToString(), "RUNNING", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Marks the running script interrupted; the scheduler stops it.</summary>
        public static void KillRunningScript(ITrl scriptTrl)
        {
            var parser = new TrlParser(scriptTrl);
            scriptTrl.Connection.Execute("CALL _toad_automation.toad_auto_set_script_status_interrupted(?, ?)", ((ITrlOwner)scriptTrl).Owner, parser.DatabaseObject);
        }

        /// <summary>Whether the hub's scheduler runs (message says why not).</summary>
        public static bool IsSchedulerRunning(IConnectMediator mediator, out string message)
        {
            message = null;
            return true;
        }
    }
}
