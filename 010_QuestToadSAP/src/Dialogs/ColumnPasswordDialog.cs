using System.Collections.Generic;
using System.Windows.Forms;
using Quest.Toad.SAP.Controls;
using Quest.Toad.Util;

namespace Quest.Toad.SAP.Dialogs
{
    /// <summary>
    /// Asks the passwords of the encryption keys of the columns listed: one password panel per
    /// column, in a scrollable area, with OK and Cancel.
    /// </summary>
    public class ColumnPasswordDialog : Form
    {
        public ColumnPasswordDialog(IEnumerable<string> columnNames)
        {
            this.Text = Global.GetString("Column Encryption Passwords");
            this.StartPosition = FormStartPosition.CenterParent;
            this.ShowInTaskbar = false;
            this.ScrollableControl = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
            foreach (string name in columnNames)
            {
                var panel = new EncryptionPasswordPanel { Dock = DockStyle.Top };
                panel.Label = name + ":";
                this.ScrollableControl.Controls.Add(panel);
            }
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = Global.GetString("Cancel"), DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = Global.GetString("OK"), DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            this.AcceptButton = ok;
            this.CancelButton = cancel;
            this.Controls.Add(this.ScrollableControl);
            this.Controls.Add(buttons);
        }

        /// <summary>The area holding the password panels.</summary>
        public Panel ScrollableControl { get; private set; }
    }
}
