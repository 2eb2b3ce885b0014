// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Gui.Dialogs
{
    /// <summary>Asks the user for a (new) password.</summary>
    public partial class PasswordInputForm : Form
    {
        private readonly TextBox textPassword = new TextBox { UseSystemPasswordChar = true, Dock = DockStyle.Top };

        public PasswordInputForm(string title, string prompt, string password)
        {
            Text = title;
            Width = 360; Height = 150;
            StartPosition = FormStartPosition.CenterParent;
            textPassword.Text = password ?? string.Empty;
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            buttons.Controls.Add(cancel); buttons.Controls.Add(ok);
            Controls.Add(buttons); Controls.Add(textPassword); Controls.Add(new Label { Text = prompt, Dock = DockStyle.Top, AutoSize = true });
            AcceptButton = ok; CancelButton = cancel;
        }

        /// <summary>The password entered; null when the user cancelled.</summary>
        public static string ShowPassword(string title, string prompt, string password)
        {
            using (var form = new PasswordInputForm(title, prompt, password))
                return form.ShowDialog() == DialogResult.OK ? form.textPassword.Text : null;
        }
    }
}
