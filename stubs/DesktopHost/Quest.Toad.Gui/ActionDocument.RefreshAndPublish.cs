// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Notification;

namespace Quest.Toad.Gui
{
    public partial class ActionDocument
    {
        /// <summary>Whether Save As is offered for the document.</summary>
        public new virtual bool CanSaveFileAs { get { return base.CanSaveFileAs; } }

        /// <summary>Called when a connection of the main window closes.</summary>
        public virtual void ConnectionClosedHandler(object sender, ConnectionEventArgs e) { }

        /// <summary>Refresh (F5) of the document.</summary>
        public virtual void DoRefresh() { }

        /// <summary>Publish the document to the hub; documents that publish override it.</summary>
        public virtual void Publish() { }

        /// <summary>The hub file type of the published document.</summary>
        public virtual string GetFileType() { return string.Empty; }

        public virtual bool DoesItSupportPublishing() { return false; }

        /// <summary>The document's icon in the main window (an index of the global image list).</summary>
        public int ImageIndex { get; set; } = -1;

        /// <summary>Whether Refresh is offered for the document.</summary>
        public virtual bool CanRefresh { get; set; }
    }
}
