// The hub client's own code, missing from the sources; written from its callers.
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>The objects of a hub data source (its hub tables).</summary>
    public class AuxTableListTrl : SqlTrl
    {
        public AuxTableListTrl(string location, IConnection conn) : base(location, conn)
        {
            Sql = new Sql(typeof(AuxTableListTrl), "AuxTableList", "Hub data source objects",
                "SELECT table_name, remote_data_object FROM hub_information_schema.hub_tables WHERE database_name = ? ORDER BY table_name", "MySQL", "5.0.0");
            Parameters = new object[] { new TrlParser(location).Schema };
        }

        public AuxTableListTrl(TrlParser parser, IConnection conn) : this(parser.Trl, conn) { }

        public override string Name { get { return Quest.Toad.Util.Global.GetString("Objects"); } }

        protected override ITrl CreateTrl(FastRow row)
        {
            return new AuxTableTrl(Location + "/" + TrlParser.Encode(row[0].ToString()), Connection);
        }
    }
}
