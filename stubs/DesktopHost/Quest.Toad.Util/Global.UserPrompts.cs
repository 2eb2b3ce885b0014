// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
namespace Quest.Toad.Util
{
    public static partial class Global
    {
        /// <summary>
        /// Asks for the values of the statement's bind variables (one box each, filled with the value a parameter
        /// holds); null when the user cancels.
        /// </summary>
        public static IDataParameter[] CheckForBindVariables(Quest.Toad.Db.IConnection connection, IDataParameter[] parameters, string sql)
        {
            if (parameters == null || parameters.Length == 0)
                return parameters == null ? null : parameters.ToArray();
            IDataParameter[] result = null;
            Invoke(() =>
            {
                using (var form = new Form { Text = "Bind variables", Width = 360, Height = 90 + 30 * parameters.Length, FormBorderStyle = FormBorderStyle.FixedDialog, StartPosition = FormStartPosition.CenterParent })
                {
                    var boxes = new List<TextBox>();
                    for (int i = 0; i < parameters.Length; i++)
                    {
                        form.Controls.Add(new Label { Text = ":" + parameters[i].ParameterName, Left = 10, Top = 12 + 30 * i, Width = 110 });
                        var box = new TextBox { Name = "value" + i, Left = 125, Top = 10 + 30 * i, Width = 210, Text = Convert.ToString(parameters[i].Value) };
                        boxes.Add(box);
                        form.Controls.Add(box);
                    }
                    var ok = new Button { Text = "OK", Name = "ok", DialogResult = DialogResult.OK, Left = 175, Top = 15 + 30 * parameters.Length, Width = 75 };
                    var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Left = 260, Top = 15 + 30 * parameters.Length, Width = 75 };
                    form.Controls.Add(ok);
                    form.Controls.Add(cancel);
                    form.AcceptButton = ok;
                    form.CancelButton = cancel;
                    if (form.ShowDialog(MainForm) != DialogResult.OK)
                        return;
                    for (int i = 0; i < parameters.Length; i++)
                        parameters[i].Value = boxes[i].Text;
                    result = parameters.ToArray();
                }
            });
            return result;
        }
        public static void DisplayMessage(string message, Exception exception)
        {
            MessageBox.Show(exception == null ? message : message + Environment.NewLine + exception.Message, "Toad");
        }

        public static void DisplayMessage(string title, string message)
        {
            MessageBox.Show(message, title, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
