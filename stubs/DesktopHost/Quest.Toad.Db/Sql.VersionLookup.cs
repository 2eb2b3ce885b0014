// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial class Sql
    {
        /// <summary>The text of the statement for the connection's server (an error when it has none).</summary>
        public SqlVersion Version(IConnection connection) { return Version(connection, true); }
    }
}
