// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfirmationForm
    {
        public static DialogResult Show(Confirmations id, Icon icon, string title, string message)
        {
            return MessageBox.Show(message, title, MessageBoxButtons.OK, Map(icon));
        }

        public static DialogResult Show(ConfirmationButtons buttons, Icon icon, string title, string message, string details)
        {
            return Show(buttons, icon, title, message, details, null, null, null);
        }

        public static DialogResult Show(IWin32Window owner, ConfirmationButtons buttons, Icon icon, string title, string message)
        {
            return MessageBox.Show(owner, message, title, Map(buttons), Map(icon));
        }

        /// <summary>
        /// The default answer is ignored here, so the message box focuses its first button.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, ConfirmationButtons buttons, DialogResult defaultResult, Icon icon, string title, string message)
        {
            return MessageBox.Show(owner, message, title, Map(buttons), Map(icon));
        }

        /// <summary>
        /// Details are added after a blank line instead of being shown apart from the message.
        /// </summary>
        public static DialogResult Show(IWin32Window owner, ConfirmationButtons buttons, DialogResult defaultResult, Icon icon, string title, string message, string details)
        {
            return MessageBox.Show(owner, string.IsNullOrEmpty(details) ? message : message + System.Environment.NewLine + System.Environment.NewLine + details, title, Map(buttons), Map(icon));
        }
    }
}
