// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.LocalDB.Trl
{
    /// <summary>The indexes of the local hub database.</summary>
    public class IndexSchemaListTrl : SqlTrl
    {
        public IndexSchemaListTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(IndexSchemaListTrl), "LocalIndexList", "Local indexes",
                "SELECT DISTINCT index_name, table_name FROM information_schema.statistics WHERE table_schema = DATABASE() ORDER BY table_name, index_name", "MySQL", "5.0.0");
        }

        public override string Name { get { return Global.GetString("Indexes"); } }
    }
}
