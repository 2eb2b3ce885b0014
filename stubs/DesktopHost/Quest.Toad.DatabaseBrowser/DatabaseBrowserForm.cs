// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.DatabaseBrowser
{
    /// <summary>The database browser window (connection panels shown in it are read-only).</summary>
    public class DatabaseBrowserForm : Form
    {
    }
}
