// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfirmationForm
    {
        /// <summary>A message with buttons, the default answer and an icon.</summary>
        public static DialogResult Show(Confirmations id, ConfirmationButtons buttons, DialogResult defaultResult, Icon icon, string title, string message)
        {
            return MessageBox.Show(message, title, Map(buttons), Map(icon));
        }

        /// <summary>A message with details, extra text and a "don't show again" choice (shown as a plain message here).</summary>
        public static DialogResult Show(Confirmations id, ConfirmationButtons buttons, Icon icon, string title, string message, string details, string extra, string dontShowAgainText)
        {
            string text = message;
            if (!string.IsNullOrEmpty(details)) text += System.Environment.NewLine + System.Environment.NewLine + details;
            return MessageBox.Show(text, title, Map(buttons), Map(icon));
        }
    }
}
