// Stand-in for the desktop host's connection-closing event arguments.
using System.ComponentModel;
using Quest.Toad.Db;

namespace Quest.Toad.Notification
{
    public partial class ConnectionClosingEventArgs : CancelEventArgs
    {
        public ConnectionClosingEventArgs(IConnection connection) { Connection = connection; }
        public IConnection Connection { get; private set; }
    }
}
