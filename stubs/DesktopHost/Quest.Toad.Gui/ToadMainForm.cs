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
        /// <summary>
        /// Shows a document: like the host's MDI child window, a window of its own (owned by the main window) holds the
        /// document docked inside it, so the document has a parent while it is shown; closing either closes both.
        /// </summary>
        public virtual void AddDocument(Form document)
        {
            if (document.IsDisposed) return;
            var shown = document.Parent as MdiDocumentForm;
            if (shown != null) { document.Show(); shown.Show(); shown.Activate(); return; }
            var host = new MdiDocumentForm { DocumentForm = document, Text = document.Text, ClientSize = document.Size, StartPosition = FormStartPosition.CenterParent };
            document.TopLevel = false;
            document.FormBorderStyle = FormBorderStyle.None;
            document.Dock = DockStyle.Fill;
            host.Controls.Add(document);
            document.TextChanged += (s, e) => host.Text = document.Text;
            host.FormClosing += (s, e) => { if (!document.IsDisposed && document.Parent == host) { document.Close(); e.Cancel = !document.IsDisposed; } };
            document.FormClosed += (s, e) => host.BeginInvoke((MethodInvoker)(() => { if (!host.IsDisposed) host.Close(); }));
            document.Show();
            host.Show(this);
            // Centred on a smaller main window, a wide document would start past the screen's left or top edge.
            host.Location = new System.Drawing.Point(Math.Max(0, host.Left), Math.Max(0, host.Top));
        }
    }
}
