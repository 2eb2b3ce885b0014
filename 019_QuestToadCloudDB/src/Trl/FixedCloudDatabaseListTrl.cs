// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>The database of a hub data source kept in the connection manager (only that one).</summary>
    public class FixedCloudDatabaseListTrl : CloudDatabaseListTrl
    {
        public FixedCloudDatabaseListTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(FixedCloudDatabaseListTrl), "FixedDatabaseList", "Hub data source database", "SELECT DATABASE()", "MySQL", "5.0.0");
        }
    }
}
