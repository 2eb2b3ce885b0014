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
    }
}
