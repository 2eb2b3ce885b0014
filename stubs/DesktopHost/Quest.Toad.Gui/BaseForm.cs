// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Gui
{
    /// <summary>The base of the host's plain (non-document) windows.</summary>
    public partial class BaseForm : Form
    {
    }
}
