// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.ConnectionManager
{
    /// <summary>A saved connection that was chosen or changed.</summary>
    public class ConnectHierarchyEventArgs : EventArgs
    {
        public ConnectHierarchyEventArgs(ConnectMediator mediator) { Mediator = mediator; }
        public ConnectMediator Mediator { get; private set; }
    }
}
