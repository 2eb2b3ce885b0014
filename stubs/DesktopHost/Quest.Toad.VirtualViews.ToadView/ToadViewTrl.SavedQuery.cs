// Stand-in for the desktop host's Toad Views: a view made from a saved query (its statement, schema and the name of the connection it was made on).
using Quest.Toad.Db;

namespace Quest.Toad.VirtualViews.ToadView
{
    public partial class ToadViewTrl
    {
        public ToadViewTrl(string location, string statement, string defaultSchema, string originalConnectionName, IConnection connection)
            : this(location, connection)
        {
            ViewSql = statement;
            DefaultSchema = defaultSchema;
            OriginalConnectionName = originalConnectionName;
        }

        public string Statement { get { return ViewSql; } }
        public string DefaultSchema { get; private set; }
        public string OriginalConnectionName { get; private set; }
    }
}
