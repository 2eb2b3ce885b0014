// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System.Data.Common;

namespace IBM.Data.DB2
{
    public class DB2DataAdapter : DbDataAdapter
    {
        public DB2DataAdapter() { }
        public DB2DataAdapter(DB2Command selectCommand) { SelectCommand = selectCommand; }
        public DB2DataAdapter(string selectCommandText, DB2Connection connection) { SelectCommand = new DB2Command(selectCommandText, connection); }
        public new DB2Command SelectCommand { get { return (DB2Command)base.SelectCommand; } set { base.SelectCommand = value; } }
    }
}
