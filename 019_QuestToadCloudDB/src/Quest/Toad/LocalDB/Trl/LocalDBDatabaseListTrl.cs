// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.LocalDB.Trl
{
    /// <summary>The databases of the local hub.</summary>
    public class LocalDBDatabaseListTrl : SqlTrl
    {
        public LocalDBDatabaseListTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(LocalDBDatabaseListTrl), "LocalDatabaseList", "Local databases",
                "SELECT schema_name FROM information_schema.schemata ORDER BY schema_name", "MySQL", "5.0.0");
        }

        public override string Name { get { return Global.GetString("Databases"); } }
    }
}
