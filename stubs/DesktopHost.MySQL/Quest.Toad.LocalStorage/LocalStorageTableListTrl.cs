// Stand-in for the desktop host's Local Storage provider (its bundled MySQL-family database): the list of its tables.
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.MySQL;
using Quest.Toad.MySQL.Trl;
using Quest.Toad.Trl;

namespace Quest.Toad.LocalStorage
{
    /// <summary>The tables of the Local Storage server (outside the server's own databases), each shown as database.table.</summary>
    public class LocalStorageTableListTrl : SqlTrl
    {
        public LocalStorageTableListTrl(string trl, IConnection conn) : base(trl, conn)
        {
            Statement = "SELECT table_schema, table_name FROM information_schema.tables WHERE table_schema NOT IN (?, ?, ?, ?) ORDER BY table_schema, table_name";
            Parameters = new object[] { "information_schema", "mysql", "performance_schema", "sys" };
        }

        public override string Name { get { return "Local Storage"; } }

        protected override ITrl CreateTrl(FastRow row)
        {
            string schema = MySQLConnection.DecodeRaw(Connection, row, 0), table = MySQLConnection.DecodeRaw(Connection, row, 1);
            var parser = new TrlParser(((Connection)Connection).TypeTrlPath) { Type = TrlScheme.Type.Table, Schema = schema, DatabaseObject = table };
            return new TableTrl(parser.Trl, Connection) { Name = schema + "." + table };
        }
    }
}
