// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Notification;

namespace Quest.Toad.Gui
{
    public partial class ActionDocument
    {
        /// <summary>Called when the main window's current connection changes.</summary>
        public virtual void ConnectionChangedHandler(object sender, ConnectionEventArgs e) { }

        /// <summary>Whether the document belongs to the current connection (it then follows it).</summary>
        public virtual bool CurrentConnectionDocument { get { return true; } }
    }
}
