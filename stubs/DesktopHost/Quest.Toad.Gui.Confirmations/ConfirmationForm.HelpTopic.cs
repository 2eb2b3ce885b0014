// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfirmationForm
    {
        /// <summary>A message with its title and the help topic that explains it.</summary>
        public static DialogResult Show(string title, string message, string helpTopic) { return MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Information); }
    }
}
