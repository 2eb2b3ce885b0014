// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Drawing;

namespace Quest.Toad.Gui.Dialogs
{
    /// <summary>Asks the user for one line of text (null when cancelled).</summary>
    public static partial class LineInputForm
    {
        public static string Show(string title, string prompt, string defaultValue)
        {
            using (var f = new Form { Text = title, Width = 420, Height = 150, StartPosition = FormStartPosition.CenterParent, FormBorderStyle = FormBorderStyle.FixedDialog })
            {
                var label = new Label { Text = prompt, Left = 8, Top = 8, Width = 390, Height = 32 };
                var box = new TextBox { Text = defaultValue, Left = 8, Top = 44, Width = 390 };
                var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Left = 240, Top = 76 };
                var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 320, Top = 76 };
                f.Controls.AddRange(new Control[] { label, box, ok, cancel });
                f.AcceptButton = ok; f.CancelButton = cancel;
                return f.ShowDialog() == DialogResult.OK ? box.Text : null;
            }
        }
    }
}
