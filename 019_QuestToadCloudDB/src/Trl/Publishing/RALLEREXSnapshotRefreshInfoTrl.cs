// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl.Publishing
{
    /// <summary>The refresh schedule of a snapshot (read from the hub; kept until InvalidateAndRefetch).</summary>
    public class RALLEREXSnapshotRefreshInfoTrl : SqlTrl
    {
        public const string Query = "SELECT * FROM hub_information_schema.hub_get_snapshot_schedule WHERE database_name = ? AND snapshot_name = ? ORDER BY sequence";

        public RALLEREXSnapshotRefreshInfoTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(RALLEREXSnapshotRefreshInfoTrl), "RALLEREXSnapshotRefreshInfoTrl", "The refresh schedule of a snapshot", Query, "MySQL", "5.0.0");
        }

        public static RALLEREXSnapshotRefreshInfoTrl CreateTrl(ITrl objectTrl)
        {
            TrlParser parser = new TrlParser(objectTrl);
            var trl = new RALLEREXSnapshotRefreshInfoTrl(objectTrl.Location + "/SNAPSHOTREFRESHINFO", objectTrl.Connection);
            trl.Parameters = new object[] { parser.Schema, parser.DatabaseObject };
            return trl;
        }
    }
}
