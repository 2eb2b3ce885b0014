// Stand-in for the desktop host's script engine: running on a connection's own session, in a default schema, with (ignored) script parameters.
using Quest.Toad.Trl;

namespace Quest.Toad.Db
{
    public partial class ScriptEngine
    {
        public ScriptEngine(IConnection connection) : this(connection, connection.Db()) { }

        /// <summary>The schema statements run in; setting it switches the session.</summary>
        public string DefaultSchema
        {
            get { return Connection.CurrentSchema(DbConnection); }
            set { Connection.ChangeSchema(DbConnection, value); }
        }

        public CommandResultCollection ExecuteScript(string script, object[] parameters)
        {
            return ExecuteScript(script);
        }
    }
}
