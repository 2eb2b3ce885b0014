// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Collections.Generic;
using Quest.Toad.Db;

namespace Quest.Toad.ConnectionManager
{
    public partial class ConnectionHierarchy
    {
        /// <summary>The open connections.</summary>
        public IList<Connection> Connections { get { return ConnectionFacade.OpenConnections; } }

        /// <summary>The top group of the connection tree.</summary>
        public Grouping.ConnGroupNode Root { get { return new Grouping.ConnGroupNode(string.Empty) { Hierarchy = this }; } }

        /// <summary>Tells the connection tree that a connection's settings or state changed.</summary>
        public void SignalModified(ConnectMediator mediator) { }
    }
}
