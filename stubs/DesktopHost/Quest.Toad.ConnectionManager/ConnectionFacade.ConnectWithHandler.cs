// Stand-in for the desktop host's connection service: the form the DB2 parts call.
using System;
using Quest.Toad.Db;

namespace Quest.Toad.ConnectionManager
{
    public static partial class ConnectionFacade
    {
        /// <summary>
        /// Gets (or reuses) the connection for a description and reports it to the handler; an
        /// error reaches the handler as its Exception.
        /// </summary>
        public static void GetConnection(ConnectMediator mediator, out bool reuse, bool connect, bool showErrors, bool async, ConnectionCreatedHandler handler)
        {
            reuse = false;
            IConnection connection = null;
            Exception error = null;
            try
            {
                int before = OpenConnections.Count;
                connection = GetConnection(mediator, connect, showErrors);
                reuse = OpenConnections.Count == before && connection != null;
            }
            catch (Exception ex)
            {
                error = ex;
            }
            if (handler != null)
                handler(null, new ConnectionCreatedArgs(connection, error, connection == null && error == null));
        }
    }
}
