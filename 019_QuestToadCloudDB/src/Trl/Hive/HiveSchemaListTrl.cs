// The hub client's own code, missing from the sources; written from its callers.
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl.Hive
{
    /// <summary>The schemas of a Hive hub data source: the data source's objects, grouped by schema.</summary>
    public class HiveSchemaListTrl : AuxTableListTrl
    {
        public HiveSchemaListTrl(string location, IConnection conn) : base(location, conn) { }
        public HiveSchemaListTrl(TrlParser parser, Connection conn) : base(parser.Trl, conn) { }
        public override string Name { get { return Quest.Toad.Util.Global.GetString("Schemas"); } }
    }
}
