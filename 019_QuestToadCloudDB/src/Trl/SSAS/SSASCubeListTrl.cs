// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB.Trl.SSAS
{
    /// <summary>The cubes of an SSAS hub data source (its hub tables).</summary>
    public class SSASCubeListTrl : AuxTableListTrl
    {
        public SSASCubeListTrl(TrlParser parser, IConnection conn) : base(parser.Trl, conn) { }
        public override string Name { get { return Quest.Toad.Util.Global.GetString("Cubes"); } }
    }
}
