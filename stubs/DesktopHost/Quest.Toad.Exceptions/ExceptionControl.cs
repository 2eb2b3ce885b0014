// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.Exceptions
{
    /// <summary>Shows an error in place of a node's data.</summary>
    public partial class ExceptionControl : UserControl
    {
        private readonly TextBox text = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true };

        public ExceptionControl(Exception exception)
        {
            Exception = exception;
            text.Text = exception == null ? string.Empty : exception.ToString();
            Controls.Add(text);
        }

        public ExceptionControl(string message) : this((Exception)null) { Message = message; }

        public Exception Exception { get; private set; }
        /// <summary>The text shown.</summary>
        public string Message { get { return text.Text; } set { text.Text = value; } }
    }
}
