/*
 * Builds the "Types" folder for a local database connection. GetTrls returns five child list
 * nodes, each at this node's Location with a type keyword appended, and all share this node's
 * connection. The node reports no schema, parent description or subfolder.
 */
using Quest.Toad.Cache;
using Quest.Toad.Db;
using Quest.Toad.MySQL.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.LocalDB.Trl
{
    public class LocalDBTypeListTrl : BaseTrl, ITrlList, ITrlType
    {
        public LocalDBTypeListTrl(string trl, IConnection conn) : base(trl, conn)
        {
        }

        public TrlCollection GetTrls()
        {
            TrlCollection tc = new TrlCollection();

            // Children are created anew on each call, in this order. The keyword is appended to
            // Location with no separator added here.
            tc.Add(new LocalDBDatabaseListTrl(Location + "DATABASE", Connection));
            tc.Add(new LocalDBSnapshotListTrl(Location + "SNAPSHOT", Connection));
            tc.Add(new LocalDBSnapshotListTrl(Location + "TABLE", Connection));
            tc.Add(new LocalDBViewListTrl(Location + "VIEW", Connection));
            tc.Add(new IndexSchemaListTrl(Location + "INDEX", Connection));

            return tc;
        }

        public override string Name => Global.GetString("Types");

        public bool InSchema => false;

        public string ParentDescription => null;

        public string SubFolder => null;
    }
}
