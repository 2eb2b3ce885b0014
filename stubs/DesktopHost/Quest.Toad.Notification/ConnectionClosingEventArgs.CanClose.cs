// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Notification
{
    public partial class ConnectionClosingEventArgs
    {
        /// <summary>Whether the connection may close (false cancels the close).</summary>
        public bool CanClose { get { return !Cancel; } set { Cancel = !value; } }
    }
}
