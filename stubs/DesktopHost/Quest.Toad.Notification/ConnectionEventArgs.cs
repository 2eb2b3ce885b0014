// Stand-in for the desktop host's connection event arguments.
using System;
using Quest.Toad.Db;

namespace Quest.Toad.Notification
{
    public partial class ConnectionEventArgs : EventArgs
    {
        public ConnectionEventArgs(IConnection connection) { Connection = connection; }
        public IConnection Connection { get; private set; }
    }
}
