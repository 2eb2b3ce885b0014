// Stand-in for the desktop host's connection events: what a subscriber of NotificationManager is told about connections.
namespace Quest.Toad.Notification
{
    public interface IConnectionEventSink
    {
        void ConnectionCreatedHandler(object sender, ConnectionEventArgs e);
        void ConnectionChangedHandler(object sender, ConnectionEventArgs e);
        void ConnectionClosingHandler(object sender, ConnectionClosingEventArgs e);
        void ConnectionClosedHandler(object sender, ConnectionEventArgs e);
        void ReleaseConnectionLocksHandler(object sender, ConnectionEventArgs e);
    }
}
