// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.Exceptions
{
    /// <summary>The modal window that shows an error with its details.</summary>
    public class ExceptionForm : BaseModalForm
    {
        private readonly Exception exception;

        public ExceptionForm(Exception exception)
        {
            this.exception = exception;
            Text = "Error";
            Size = new Size(600, 400);
            StartPosition = FormStartPosition.CenterParent;
            TextBox details = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, Text = exception == null ? string.Empty : exception.ToString() };
            Button close = new Button { Text = "OK", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
            Controls.Add(details);
            Controls.Add(close);
            AcceptButton = close;
        }

        public Exception Exception { get { return exception; } }
    }
}
