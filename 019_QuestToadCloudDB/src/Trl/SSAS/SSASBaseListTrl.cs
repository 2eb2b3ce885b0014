// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;

namespace Quest.Toad.CloudDB.Trl.SSAS
{
    /// <summary>A list node of an SSAS hub data source.</summary>
    public class SSASBaseListTrl : SSASBaseSqlTrl
    {
        public SSASBaseListTrl(string location, IConnection conn) : base(location, conn) { }
    }
}
