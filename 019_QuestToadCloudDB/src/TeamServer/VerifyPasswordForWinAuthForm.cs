// The hub client's own code, missing from the sources; written from its callers.
using System.Windows.Forms;

namespace Quest.Toad.CloudDB.TeamServer
{
    /// <summary>Asks for the hub password of a user whose account becomes a Windows account.</summary>
    public static class VerifyPasswordForWinAuthForm
    {
        public static DialogResult Show(string userName, out string password)
        {
            using (var form = new Form { Text = "Verify the password of " + userName, Width = 360, Height = 140, StartPosition = FormStartPosition.CenterParent })
            {
                var box = new TextBox { Dock = DockStyle.Top, UseSystemPasswordChar = true };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(box);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                DialogResult result = form.ShowDialog();
                password = result == DialogResult.OK ? box.Text : null;
                return result;
            }
        }
    }
}
