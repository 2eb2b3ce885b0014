// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;

namespace Quest.Toad.CloudDB.Trl.SSAS
{
    /// <summary>A column of a cube as the hub maps it (an auxiliary field with its cube name).</summary>
    public class SSASColumnTrl : AuxColumnTrl
    {
        public SSASColumnTrl(string location, AuxFieldData column, IConnection conn) : base(location, column, conn) { }
    }
}
