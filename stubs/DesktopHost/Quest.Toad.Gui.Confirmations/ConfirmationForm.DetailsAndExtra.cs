// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Drawing;
using System.Windows.Forms;
namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfirmationForm
    {
        public static DialogResult Show(ConfirmationButtons buttons, Icon icon, string title, string message, string details, string extra)
        {
            return Show(buttons, icon, title, string.IsNullOrEmpty(details) ? message : message + "\n\n" + details);
        }
    }
}
