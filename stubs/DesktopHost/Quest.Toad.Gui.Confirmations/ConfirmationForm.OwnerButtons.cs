// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfirmationForm
    {
        /// <summary>Shows a message with the given buttons over the owner window.</summary>
        public static DialogResult Show(IWin32Window owner, ConfirmationButtons buttons, string title, string message)
        {
            return MessageBox.Show(owner, message, title, buttons == ConfirmationButtons.OK ? MessageBoxButtons.OK : MessageBoxButtons.OKCancel);
        }
    }
}
