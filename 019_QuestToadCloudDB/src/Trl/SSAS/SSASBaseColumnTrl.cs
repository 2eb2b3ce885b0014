// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl.SSAS
{
    /// <summary>A column (dimension attribute or measure) of an SSAS cube.</summary>
    public class SSASBaseColumnTrl : ObjectTrl
    {
        public SSASBaseColumnTrl(string location, IConnection conn) : base(location, conn) { }

        /// <summary>The column's full name in the cube ([Dimension].[Attribute] or [Measures].[Name]).</summary>
        public string FullFieldname { get; set; }
        public string FieldCaption { get; set; }
        public string Datatype { get; set; }
        public bool IsMeasure { get { return FullFieldname != null && FullFieldname.StartsWith("[Measures]"); } }
        public override string Name { get { return FieldCaption ?? Parser.Extra?[Parser.Extra.Length - 1] ?? Parser.DatabaseObject; } }
    }
}
