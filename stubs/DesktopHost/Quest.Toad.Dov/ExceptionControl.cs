// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Quest.Toad.Dov
{
    /// <summary>Shows an error in place of a node's data.</summary>
    public partial class ExceptionControl : UserControl
    {
        public ExceptionControl(Exception exception)
        {
            Exception = exception;
            Controls.Add(new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, Text = exception == null ? string.Empty : exception.ToString() });
        }
        public Exception Exception { get; private set; }
    }
}
