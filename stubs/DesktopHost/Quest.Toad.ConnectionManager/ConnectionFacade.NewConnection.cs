// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;

namespace Quest.Toad.ConnectionManager
{
    public static partial class ConnectionFacade
    {
        /// <summary>Opens a new connection for the settings (even when one with the same settings is open).</summary>
        public static IConnection NewConnection(ConnectMediator mediator)
        {
            if (mediator == null) return null;
            Connection connection = Provider.Connect(mediator);
            if (connection == null) return null;
            lock (open) open.Add(connection);
            return connection;
        }
    }
}
