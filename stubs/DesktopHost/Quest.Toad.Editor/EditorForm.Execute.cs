// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using Quest.Toad.Db;

namespace Quest.Toad.Editor
{
    public partial class EditorForm
    {
        private DataGridView resultGrid;

        /// <summary>The database the editor's statements run in.</summary>
        public string SelectedDatabase { get { return EditorControl.SelectedDatabase; } set { EditorControl.SelectedDatabase = value; } }

        /// <summary>Puts a piece of text at the cursor.</summary>
        public void InsertSnippet(string text) { EditorControl.Editor.SelectedText = text ?? string.Empty; }

        /// <summary>Runs the editor's statements (the selection, else all) on the connection and shows the last rows read below the text.</summary>
        public void ExecuteSqlStatement()
        {
            if (Connection == null) return;
            if (resultGrid == null)
            {
                resultGrid = new DataGridView { Dock = DockStyle.Bottom, Height = 200, ReadOnly = true, Name = "resultGrid" };
                Controls.Add(resultGrid);
            }
            System.Data.IDbConnection db = Connection.Db();
            using (var engine = new ScriptEngine(Connection, db))
            {
                foreach (CommandResult r in engine.ExecuteScript(EditorControl.SendSql()))
                {
                    if (r.Exception != null) { LastError = r.Exception; resultGrid.DataSource = null; MessageBox.Show(this, r.Exception.Message, Text); return; }
                    var table = r.Result as Quest.FastData.FastTable;
                    if (table != null) resultGrid.DataSource = table.ToDataTable();
                }
            }
        }

        /// <summary>The error of the last run (null when it succeeded).</summary>
        public Exception LastError { get; private set; }
    }
}
