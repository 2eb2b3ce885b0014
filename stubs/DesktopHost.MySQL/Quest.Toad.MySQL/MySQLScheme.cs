// Stand-in for the desktop application host framework (not in the repository): the browser nodes of its MySQL provider (scheme mysql).
using Quest.Toad.Db;
using Quest.Toad.MySQL.Trl;
using Quest.Toad.Trl;

namespace Quest.Toad.MySQL
{
    /// <summary>
    /// The MySQL nodes: the databases, a database's stored routines, a routine (STOREDPROC or FUNCTION, database, name) as
    /// a CodeTrl, and a table; names are quoted as MySQL quotes them.
    /// </summary>
    public class MySQLScheme : TrlScheme
    {
        public override ITrl ImplementTrl(string trl, IConnection conn)
        {
            var parser = new TrlParser(trl);
            if (string.IsNullOrEmpty(parser.Type))
                return TypeList(trl, conn);
            if (parser.Type == TrlScheme.Type.Schema)
                return new RoutineListTrl(trl, conn);
            if (string.IsNullOrEmpty(parser.DatabaseObject))
                return null;
            if (parser.Type == TrlScheme.Type.Table)
                return new TableTrl(trl, conn);
            return parser.Type == "STOREDPROC" || parser.Type == TrlScheme.Type.Function ? new CodeTrl(trl, null, conn) : null;
        }

        /// <summary>The connection's type list (its first level of nodes): the databases.</summary>
        protected virtual ITrl TypeList(string trl, IConnection conn) { return new RoutineListTrl(trl, conn); }

        public override string Quote(IConnection conn, string name, bool objectName)
        {
            if (name == null) return null;
            if (name.Length > 1 && name.StartsWith("`") && name.EndsWith("`")) return name;
            return "`" + name.Replace("`", "``") + "`";
        }

        public override string Unquote(IConnection conn, string name, bool objectName)
        {
            if (name != null && name.Length > 1 && name.StartsWith("`") && name.EndsWith("`"))
                return name.Substring(1, name.Length - 2).Replace("``", "`");
            return name;
        }
    }
}
