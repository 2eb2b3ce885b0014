// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Notification
{
    /// <summary>A session is (or no longer is) held by a lock another session keeps.</summary>
    public partial class ConnectionLockedEventArgs : EventArgs
    {
        public ConnectionLockedEventArgs(object connection, bool locked) { Connection = connection; Locked = locked; }
        public object Connection { get; private set; }
        public bool Locked { get; private set; }
    }
}
