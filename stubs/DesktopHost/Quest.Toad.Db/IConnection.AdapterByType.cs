// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Db
{
    public partial interface IConnection
    {
        ToadDataAdapter Adapter(ConnectionType type, string sql, params object[] parameter);
    }
}
