// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.Editor
{
    /// <summary>An SQL editor window.</summary>
    public partial class EditorForm : Quest.Toad.Gui.DocumentForm
    {
        public EditorForm()
        {
            EditorControl = new EditorControl { Dock = DockStyle.Fill };
            Controls.Add(EditorControl);
            Text = "SQL Editor";
            Width = 700; Height = 500;
        }

        public EditorControl EditorControl { get; private set; }
        public override IConnection Connection { get { return EditorControl.Connection; } set { EditorControl.Connection = value; } }
        public void ReceiveSql(string sql) { EditorControl.ReceiveSql(sql); }
    }
}
