// Stand-in for the desktop host's confirmation dialog: the overloads the report designer, T&C pages and workbooks call.
using System.Windows.Forms;
using Quest.Toad.Util;

namespace Quest.Toad.Gui.Confirmations
{
    public partial class ConfirmationForm
    {
        public static DialogResult Show(string message, ConfExtra extra)
        {
            return MessageBox.Show(extra == null ? message : message + "\n\n" + extra.Details, Global.ApplicationTitle, MessageBoxButtons.OK);
        }

        public static DialogResult Show(Confirmations id, ConfirmationButtons buttons, System.Drawing.Icon icon, string title, string message, string details)
        {
            return Show(id, buttons, icon, title, message, details, null);
        }

        public static DialogResult Show(ConfirmationButtons buttons, string title, string message)
        {
            return Show(Confirmations.None, buttons, title, message);
        }
    }
}
