// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl.Publishing
{
    /// <summary>The run schedule of an automation script (read from the hub; kept until InvalidateAndRefetch).</summary>
    public class RALLEREXAutoScriptRefreshInfoTrl : SqlTrl
    {
        public const string Query = "SELECT s.enabled + 0 AS enabled, sc.start_at, sc.end_at, sc.repeat_quantity, sc.repeat_time_unit FROM _toad_automation.toad_auto_scripts s JOIN _toad_automation.toad_auto_script_schedule sc ON sc.owner = s.owner AND sc.script_id = s.script_id WHERE s.owner = ? AND s.script_id = ? ORDER BY sc.sequence";

        public RALLEREXAutoScriptRefreshInfoTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(RALLEREXAutoScriptRefreshInfoTrl), "RALLEREXAutoScriptRefreshInfoTrl", "The run schedule of an automation script", Query, "MySQL", "5.0.0");
        }

        public static RALLEREXAutoScriptRefreshInfoTrl CreateTrl(ITrl objectTrl)
        {
            TrlParser parser = new TrlParser(objectTrl);
            var trl = new RALLEREXAutoScriptRefreshInfoTrl(objectTrl.Location + "/AUTOSCRIPTREFRESHINFO", objectTrl.Connection);
            trl.Parameters = new object[] { parser.Schema.StartsWith("data_") ? parser.Schema.Substring(5) : parser.Schema, parser.DatabaseObject }; // the store keeps the user, the node the database
            return trl;
        }
    }
}
