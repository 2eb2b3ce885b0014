// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using Quest.Toad.TreeList;

namespace Quest.Toad.ConnectionManager
{
    /// <summary>The connections window: the saved connections in a tree.</summary>
    public partial class ConnectionControl : UserControl
    {
        public ConnectionControl()
        {
            ConnectionTree = new ToadTreeList { Dock = DockStyle.Fill };
            Controls.Add(ConnectionTree);
        }

        public ToadTreeList ConnectionTree { get; private set; }
    }
}
