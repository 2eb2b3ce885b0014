// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Gui
{
    public partial class ToadMainForm
    {
        private Button _refreshButton;

        /// <summary>The window's Refresh command (clicking it refreshes the active view).</summary>
        public Button RefreshButton { get { return _refreshButton ?? (_refreshButton = new Button { Text = "Refresh", Visible = false }); } }
    }
}
