// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>The connections an automation script uses, with the result of their last test.</summary>
    public class CloudAutomationScriptConnectionsTrl : SqlTrl
    {
        public CloudAutomationScriptConnectionsTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(CloudAutomationScriptConnectionsTrl), "ScriptConnections", "Automation script connections",
                "SELECT c.connection_id, c.test_date, c.test_result, c.test_description FROM _toad_automation.toad_auto_script_connections c WHERE c.owner = ?", "MySQL", "5.0.0");
            TrlParser p = new TrlParser(location);
            Parameters = new object[] { p.Schema.StartsWith("data_") ? p.Schema.Substring(5) : p.Schema };
        }

        public override string Name { get { return Global.GetString("Connections"); } }

        /// <summary>Whether every connection passed its last test; the failed ones are listed.</summary>
        public bool HasConnectionsPassed(out List<string> failed)
        {
            failed = new List<string>();
            var table = Data as FastTable;
            if (table != null)
                foreach (FastRow row in table.Rows)
                    if (row[2] != null && !(row[2] is System.DBNull) && !string.Equals(row[2].ToString(), "SUCCESS", System.StringComparison.OrdinalIgnoreCase))
                        failed.Add(row[0] + ": " + row[3]);
            return failed.Count == 0;
        }
    }
}
