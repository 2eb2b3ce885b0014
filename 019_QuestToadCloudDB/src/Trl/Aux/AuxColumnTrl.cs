// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl
{
    /// <summary>A field of a hub data-source object.</summary>
    public class AuxColumnTrl : ObjectTrl
    {
        public AuxColumnTrl(string location, AuxFieldData column, IConnection conn) : base(location, conn) { ColumnData = column; }

        public AuxFieldData ColumnData { get; private set; }
        public override string Name { get { return Parser.Extra != null && Parser.Extra.Length > 0 ? Parser.Extra[Parser.Extra.Length - 1] : ColumnData.RemoteFieldName; } }
        public string[] Categories { get { return ColumnData.RemoteCategories; } }
        public bool AllowNulls { get { return ColumnData.AllowNulls; } }
        public bool SubTable { get { return ColumnData.SubTable; } }
    }
}
