// The hub client's own code, missing from the sources; written from its callers.
using Quest.Toad.Db;

namespace Quest.Toad.CloudDB.Trl.GA
{
    /// <summary>The saved queries (cube queries) of a Google Analytics hub data source.</summary>
    public class GAQueryListTrl : AuxTableListTrl
    {
        /// <summary>The node type of the list.</summary>
        public const string CubeQuery = "CUBEQUERY";

        public GAQueryListTrl(string location, IConnection conn) : base(location, conn) { }
    }
}
