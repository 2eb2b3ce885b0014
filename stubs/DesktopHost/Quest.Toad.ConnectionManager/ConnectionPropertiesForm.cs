// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.ConnectionManager
{
    /// <summary>The connection dialog.</summary>
    public partial class ConnectionPropertiesForm : Form
    {
    }
}
