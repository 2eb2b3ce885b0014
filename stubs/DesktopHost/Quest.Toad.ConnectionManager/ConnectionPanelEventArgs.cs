// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.ConnectionManager
{
    /// <summary>The mediator a connection panel changed.</summary>
    public partial class ConnectionPanelEventArgs : EventArgs
    {
        public ConnectionPanelEventArgs(ConnectMediator mediator) { Mediator = mediator; }
        public ConnectMediator Mediator { get; private set; }
    }
}
