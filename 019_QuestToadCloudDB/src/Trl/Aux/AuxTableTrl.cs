// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>An object of a hub data source; its children are its fields.</summary>
    public class AuxTableTrl : ObjectTrl
    {
        public AuxTableTrl(string location, IConnection conn) : base(location, conn) { }

        public override string Name { get { return Parser.DatabaseObject; } }

        public TrlCollection GetColumnTrls()
        {
            var result = new TrlCollection();
            foreach (AuxFieldData field in AuxTableData.GetData(this, Parser.DatabaseObject, false).Fields)
                result.Add(new AuxColumnTrl(Location + "/COLUMNS/" + TrlParser.Encode(field.LocalFieldName ?? field.RemoteFieldName), field, Connection));
            return result;
        }

        public override TrlCollection GetTrls() { return GetColumnTrls(); }
    }
}
