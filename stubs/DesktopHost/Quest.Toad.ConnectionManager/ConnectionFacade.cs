// Stand-in for the desktop host's connection service: an open connection for a description, reusing one already open.
using System.Collections.Generic;
using Quest.Toad.Db;

namespace Quest.Toad.ConnectionManager
{
    public static partial class ConnectionFacade
    {
        private static readonly List<Connection> open = new List<Connection>();

        public static IList<Connection> OpenConnections { get { lock (open) return open.ToArray(); } }

        public static Connection GetConnection(ConnectMediator mediator)
        {
            return GetConnection(mediator, true, null);
        }

        public static Connection GetConnection(ConnectMediator mediator, bool connect)
        {
            return GetConnection(mediator, connect, null);
        }

        /// <summary>The open connection with the same description, or a new one through its provider; null when there is no description.</summary>
        public static Connection GetConnection(ConnectMediator mediator, bool connect, bool? showErrors)
        {
            if (mediator == null)
                return null;
            lock (open)
            {
                foreach (Connection c in open)
                    if (c.ConnectOptions != null && c.ConnectOptions.IsEqual(mediator, false, true))
                    {
                        if (connect)
                            c.Connect();
                        return c;
                    }
            }
            Connection connection = Provider.Connect(mediator);
            if (connection == null)
                return null;
            if (connect)
                connection.Connect();
            lock (open)
                open.Add(connection);
            return connection;
        }
    }
}
