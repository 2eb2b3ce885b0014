// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class ScriptEngine
    {
        /// <summary>A script engine on one of the connection's sessions.</summary>
        public ScriptEngine(Connection connection, ConnectionType type) : this(connection, connection.Db(type)) { }
    }
}
