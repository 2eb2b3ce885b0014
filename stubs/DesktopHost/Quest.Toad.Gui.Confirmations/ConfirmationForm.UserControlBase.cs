// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Gui.Confirmations
{
    /// <summary>The confirmation panel (its static Show methods put one on a modal form and wait for the answer).</summary>
    public partial class ConfirmationForm : UserControl
    {
    }
}
