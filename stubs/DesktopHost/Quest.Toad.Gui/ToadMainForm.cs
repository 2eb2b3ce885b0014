// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.Gui
{
    /// <summary>The application's main window.</summary>
    public partial class ToadMainForm : Form
    {
        /// <summary>Searches the help and knowledge base for the text (shown in the status text here).</summary>
        public virtual void DoSearch(string text) { Text = "Search: " + text; }
        /// <summary>The connection of the active window.</summary>
        public virtual Quest.Toad.Db.Connection Connection { get { return Quest.Toad.Util.Global.CurrentConnection; } }
        /// <summary>Shows a document window (its own window here).</summary>
        public virtual void AddDocument(Form document)
        {
            if (document.IsDisposed) return;
            document.StartPosition = FormStartPosition.CenterParent;
            document.Show(this);
        }
    }
}
