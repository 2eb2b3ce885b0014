// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.DatabaseProviders.OBIEE
{
    /// <summary>A column of an OBIEE saved query.</summary>
    public class OBIEEQueryColumnTrl : ObjectTrl
    {
        public OBIEEQueryColumnTrl(string location, IConnection conn) : base(location, conn) { }

        public string FieldName { get; set; }
        public string Datatype { get; set; }
        public bool AllowNulls { get; set; }
        public override string Comment { get; set; }
        public override string Name { get { return FieldName; } }
    }
}
