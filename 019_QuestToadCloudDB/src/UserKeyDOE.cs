// The hub client's own code, missing from the sources; written from its callers.
using System.Windows.Forms;
using Quest.Toad.Trl;

namespace Quest.Toad.CloudDB
{
    /// <summary>Asks the user for the key of a data source and stores it on the hub (hub_set_user_key).</summary>
    public static class UserKeyDOE
    {
        public static DialogResult ShowKeyForm(ITrl trl)
        {
            using (var form = new Form { Text = "Key for " + (trl == null ? string.Empty : trl.Name), Width = 360, Height = 140, StartPosition = FormStartPosition.CenterParent })
            {
                var key = new TextBox { Dock = DockStyle.Top, UseSystemPasswordChar = true };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                form.Controls.Add(key);
                form.Controls.Add(ok);
                form.AcceptButton = ok;
                DialogResult result = form.ShowDialog();
                if (result == DialogResult.OK && trl != null)
                    trl.Connection.Execute("CALL hub_information_schema.hub_set_user_key(?, ?)", new TrlParser(trl).Schema, key.Text);
                return result;
            }
        }
    }
}
