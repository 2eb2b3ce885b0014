// Stand-in for the desktop host's hub (Intelligence Central) browser tool window.
using System.Windows.Forms;

namespace Quest.Toad.Analyst
{
    public class AnalystBrowserControl : UserControl
    {
        public event System.EventHandler ObjectExplorerActivated;

        public void ActivateObjectExplorer()
        {
            Focus();
            ObjectExplorerActivated?.Invoke(this, System.EventArgs.Empty);
        }
    }
}
