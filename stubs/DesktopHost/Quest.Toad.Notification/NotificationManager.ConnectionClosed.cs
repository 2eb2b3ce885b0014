// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;


namespace Quest.Toad.Notification
{
    public static partial class NotificationManager
    {
        /// <summary>Raised when a connection is closed (plug-ins drop what they cached for it).</summary>
        public static event EventHandler<ConnectionEventArgs> ConnectionClosedEvent;

        public static void ConnectionClosed(object sender, ConnectionEventArgs e)
        {
            ConnectionClosedEvent?.Invoke(sender, e);
        }
    }
}
