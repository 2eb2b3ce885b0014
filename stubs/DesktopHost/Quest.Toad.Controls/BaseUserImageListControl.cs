// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Controls
{
    /// <summary>Base of the user and role list panels of the user editors (a plain user control).</summary>
    public partial class BaseUserImageListControl : UserControl
    {
    }
}
