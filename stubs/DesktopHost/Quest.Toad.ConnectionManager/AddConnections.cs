// Stand-in for the desktop host's "add connections" step: opens the described connections (no dialog: a connection that cannot be opened is left out).
using System;
using System.Collections.Generic;
using Quest.Toad.Db;

namespace Quest.Toad.ConnectionManager
{
    public static partial class AddConnections
    {
        public static Dictionary<IConnectMediator, IConnection> AddConnectionsAndOpen(List<IConnectMediator> mediators)
        {
            Dictionary<IConnectMediator, IConnection> result = new Dictionary<IConnectMediator, IConnection>();
            foreach (IConnectMediator mediator in mediators)
            {
                ConnectMediator m = mediator as ConnectMediator;
                if (m == null)
                    continue;
                try
                {
                    IConnection connection = ConnectionFacade.GetConnection(m, true, null);
                    if (connection != null)
                    {
                        Global_ConnHierarchyAdd(m);
                        result[mediator] = connection;
                    }
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Cannot open connection " + m + ": " + ex.Message);
                }
            }
            return result;
        }

        /// <summary>Maps each description to an open connection to the same server (same as opening it here).</summary>
        public static Dictionary<IConnectMediator, IConnection> MapConnectionsAndOpen(List<IConnectMediator> mediators)
        {
            return AddConnectionsAndOpen(mediators);
        }

        private static void Global_ConnHierarchyAdd(ConnectMediator mediator)
        {
            ConnectionHierarchy.Instance.Add(mediator);
        }
    }
}
