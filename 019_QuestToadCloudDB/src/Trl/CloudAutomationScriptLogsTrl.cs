// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>The runs of an automation script and their logs.</summary>
    public class CloudAutomationScriptLogsTrl : SqlTrl
    {
        /// <summary>
        /// Binds the query's two placeholders from the node's own location, so the list shows only
        /// the runs of the script this node stands for.
        /// </summary>
        public CloudAutomationScriptLogsTrl(string location, IConnection conn) : base(location, conn)
        {
            // Newest run first, as ORDER BY execution_start DESC sorts them.
            Sql = new Sql(typeof(CloudAutomationScriptLogsTrl), "ScriptLogs", "Automation script runs",
                "SELECT execution_start, execution_end, status, exit_code, execution_log FROM _toad_automation.toad_auto_script_executions WHERE owner = ? AND script_id = ? ORDER BY execution_start DESC", "MySQL", "5.0.0");
            TrlParser p = new TrlParser(location);
            // The schema loses a leading "data_" ("data_x" gives "x") because the executions are
            // keyed by owner, while the script id is the location's object.
            Parameters = new object[] { p.Schema.StartsWith("data_") ? p.Schema.Substring(5) : p.Schema, p.DatabaseObject };
        }

        public override string Name { get { return Global.GetString("Logs"); } }
        /// <summary>
        /// Names the script from the location's object part, the same value bound as the script id.
        /// </summary>
        public override string Description { get { return Global.GetString("Logs of {0}", new TrlParser(Location).DatabaseObject); } }
    }
}
