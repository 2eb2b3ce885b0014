// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.ComponentModel;
using Quest.Toad.Db;

namespace Quest.Toad.Gui
{
    /// <summary>A document window of the main window (an editor or viewer), shown as its own window here.</summary>
    public partial class DocumentForm : Form
    {
        protected Quest.Toad.Gui.HelpTopicProvider helpTopicProvider = new Quest.Toad.Gui.HelpTopicProvider();
        protected DevExpress.Utils.ToolTipController toolTip = new DevExpress.Utils.ToolTipController();
        protected Quest.Toad.Controls.GlobalImageListManager globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager();

        public virtual IConnection Connection { get; set; }
        public string FileName { get; set; }
        public bool SupportsFiles { get; set; }
        public bool CanSaveFile { get; set; }
        public bool CanSaveFileAs { get; set; }
        public string FilterForSave { get; set; }
        /// <summary>Whether the document can work with the connection (the main window offers it for the current connection).</summary>
        public virtual bool CanHandle(IConnection connection) { return true; }
        public virtual void DoFileOpen(string file) { }
        public virtual void DoFileSave(string file) { }
        public virtual void DoFileSaveAs(string file) { }
        /// <summary>Activates the document: shown inside its host window, it raises Activated as the host's active MDI child does.</summary>
        public new void Activate() { base.Activate(); if (!TopLevel) OnActivated(EventArgs.Empty); }
    }
}
