// Stand-in for the desktop application host framework (not in the repository): the browser nodes of its MySQL provider (scheme mysql).
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Trl;

namespace Quest.Toad.MySQL.Trl
{
    /// <summary>
    /// Without a schema, the databases of the server (the connection's type list); with one (type SCHEMA), the stored
    /// procedures and functions of that database, each a CodeTrl (type STOREDPROC or FUNCTION).
    /// </summary>
    public class RoutineListTrl : SqlTrl
    {
        public RoutineListTrl(string trl, IConnection conn) : base(trl, conn)
        {
            if (Parser.Schema == null)
                Statement = "SELECT schema_name FROM information_schema.schemata ORDER BY schema_name";
            else
            {
                Statement = "SELECT routine_name, routine_type FROM information_schema.routines WHERE routine_schema = ? ORDER BY routine_name";
                Parameters = new object[] { Parser.Schema };
            }
        }

        public override string Name { get { return Parser.Schema ?? "Databases"; } }

        protected override ITrl CreateTrl(FastRow row)
        {
            string name = MySQLConnection.DecodeRaw(Connection, row, 0);
            var parser = new TrlParser(((Connection)Connection).TypeTrlPath) { Type = TrlScheme.Type.Schema, Schema = name };
            if (Parser.Schema == null)
                return new RoutineListTrl(parser.Trl, Connection);
            parser.Type = MySQLConnection.DecodeRaw(Connection, row, 1) == "PROCEDURE" ? "STOREDPROC" : TrlScheme.Type.Function;
            parser.Schema = Parser.Schema;
            parser.DatabaseObject = name;
            return new CodeTrl(parser.Trl, this, Connection);
        }
    }
}
