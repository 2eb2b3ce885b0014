// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Gui
{
    /// <summary>The MDI child window that hosts a document of the main window.</summary>
    public class MdiDocumentForm : Form
    {
        /// <summary>The document shown in the window.</summary>
        public object DocumentForm { get; set; }
    }
}
