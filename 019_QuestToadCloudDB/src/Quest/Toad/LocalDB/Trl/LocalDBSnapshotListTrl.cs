// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.LocalDB.Trl
{
    /// <summary>The tables (snapshots) of the local hub database.</summary>
    public class LocalDBSnapshotListTrl : SqlTrl
    {
        public LocalDBSnapshotListTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(LocalDBSnapshotListTrl), "LocalSnapshotList", "Local snapshots",
                "SELECT table_name FROM information_schema.tables WHERE table_schema = DATABASE() AND table_type = 'BASE TABLE' ORDER BY table_name", "MySQL", "5.0.0");
        }

        public override string Name { get { return new TrlParser(Location).Type == "TABLE" ? Global.GetString("Tables") : Global.GetString("Snapshots"); } }
    }
}
