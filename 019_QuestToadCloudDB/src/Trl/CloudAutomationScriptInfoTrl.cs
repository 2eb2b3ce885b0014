// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>The information row of an automation script or artifact: dates, visibility, sharing, schedule and last run.</summary>
    public class CloudAutomationScriptInfoTrl : SqlTrl
    {
        public CloudAutomationScriptInfoTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(CloudAutomationScriptInfoTrl), "ScriptInfo", "Automation script information",
                "SELECT o.created_at AS `Created at`, o.modified_at AS `Modified at`, o.visibility AS `Visibility`, " +
                "(SELECT GROUP_CONCAT(s.shared_with) FROM hub_information_schema.hub_object_shares s WHERE s.database_name = o.database_name AND s.object_name = o.object_name) AS `Shared With`, " +
                "(SELECT CONCAT(IFNULL(sc.repeat_quantity, 1), ' ', IFNULL(sc.repeat_time_unit, 'once')) FROM _toad_automation.toad_auto_script_schedule sc WHERE sc.owner = a.owner AND sc.script_id = a.script_id LIMIT 1) AS `Execution schedule`, " +
                "a.last_executed, a.status_explanation AS `Latest execution result`, IF(a.enabled = 0, 'Disabled', a.status) AS status, a.next_execution " +
                "FROM _toad_automation.toad_auto_scripts a LEFT JOIN hub_information_schema.hub_objects o ON o.database_name = CONCAT('data_', a.owner) AND o.object_name = a.script_id " +
                "WHERE a.owner = ? AND a.script_id = ?", "MySQL", "5.0.0");
            TrlParser p = new TrlParser(location);
            Parameters = new object[] { p.Schema.StartsWith("data_") ? p.Schema.Substring(5) : p.Schema, p.DatabaseObject }; // the store keeps the user, the node the database
        }

        public override string Name { get { return Global.GetString("Information"); } }
    }
}
