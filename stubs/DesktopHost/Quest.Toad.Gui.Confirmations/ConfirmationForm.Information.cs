// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfirmationForm
    {
        /// <summary>An information message with a title.</summary>
        public static DialogResult Show(string title, string message) { return MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Information); }

        /// <summary>An information message the user may switch off (it is always shown here).</summary>
        public static DialogResult Show(Confirmations id, string title, string message) { return Show(title, message); }
    }
}
