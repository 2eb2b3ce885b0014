// Stand-in for the desktop host's notifications: marks a window that is told when the focus moves (no focus notifications are sent here).
namespace Quest.Toad.Notification
{
    public interface IFocusEventSink
    {
    }
}
