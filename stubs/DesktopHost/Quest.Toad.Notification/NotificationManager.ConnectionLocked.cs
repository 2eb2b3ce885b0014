// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;

namespace Quest.Toad.Notification
{
    public static partial class NotificationManager
    {
        /// <summary>Raised when a session waits on a lock (the window shows the lock state).</summary>
        public static event EventHandler<ConnectionLockedEventArgs> ConnectionLockedChanged;

        public static void ConnectionLocked(object sender, ConnectionLockedEventArgs args)
        {
            EventHandler<ConnectionLockedEventArgs> handler = ConnectionLockedChanged;
            if (handler != null) handler(sender, args);
        }
    }
}
