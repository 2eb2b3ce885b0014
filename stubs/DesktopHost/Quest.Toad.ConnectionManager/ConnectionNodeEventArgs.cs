// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;

namespace Quest.Toad.ConnectionManager
{
    public partial class ConnectionNodeEventArgs : EventArgs
    {
        public ConnectionNodeEventArgs(Grouping.Node node) { Node = node; }
        public Grouping.Node Node { get; private set; }
    }
}
