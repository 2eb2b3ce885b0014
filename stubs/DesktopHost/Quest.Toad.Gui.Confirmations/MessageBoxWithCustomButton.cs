// Stand-in for the desktop host's message box with one extra, named button (e.g. "Buy Now"); the extra button only closes the box here.
using System.Windows.Forms;

namespace Quest.Toad.Gui.Confirmations
{
    public static class MessageBoxWithCustomButton
    {
        public static DialogResult Show(string caption, string text, string customButtonText, ConfirmationButtons buttons)
        {
            return MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
