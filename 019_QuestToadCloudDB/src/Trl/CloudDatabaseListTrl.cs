// The hub client's own code, missing from the sources; written from its callers.
using System.Collections.Generic;
using System.Data;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>The hub databases the user sees (those holding objects published to the hub).</summary>
    public class CloudDatabaseListTrl : SqlTrl
    {
        public CloudDatabaseListTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(CloudDatabaseListTrl), "DatabaseList", "Hub databases",
                "SELECT DISTINCT database_name FROM hub_information_schema.hub_objects ORDER BY database_name", "MySQL", "5.0.0");
        }

        public override string Name { get { return Global.GetString("Databases"); } }

        protected override ITrl CreateTrl(FastRow row)
        {
            var parser = new TrlParser(Location);
            parser.Schema = row[0].ToString();
            return new CloudDatabaseTrl(parser.Trl, Connection);
        }
    }
}
