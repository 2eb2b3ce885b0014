// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.Util
{
    /// <summary>The dialog asking for the values of a statement's bind variables.</summary>
    public partial class BindVariablesForm : Form
    {
        public BindVariablesForm(IConnection connection)
        {
            Connection = connection;
            Text = "Bind Variables";
            Width = 500; Height = 300;
            ParameterControl = new ParameterControl { Dock = DockStyle.Fill };
            var conn = connection as Connection;
            if (conn != null)
                ParameterControl.ParameterFactory = () => { using (IDbCommand cmd = conn.Db().CreateCommand()) return (IDbDataParameter)cmd.CreateParameter(); };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            AcceptButton = ok; CancelButton = cancel;
            Controls.Add(ParameterControl);
            Controls.Add(buttons);
        }

        public IConnection Connection { get; private set; }
        public ParameterControl ParameterControl { get; private set; }
    }
}
