// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using DevExpress.XtraBars;
using Quest.Toad.Db;
using Quest.Toad.ScriptResults;

namespace Quest.Toad.Editor
{
    public partial class EditorForm
    {
        private ScriptResultsControl _scriptResultControl;

        /// <summary>The editor's script output.</summary>
        public ScriptResultsControl ScriptResultControl { get { return _scriptResultControl ?? (_scriptResultControl = new ScriptResultsControl()); } }

        /// <summary>The user (schema) the editor's statements run as, when one is chosen.</summary>
        public string SelectedUser { get; set; }

        public void SetConnection(IConnection connection) { Connection = connection; }

        /// <summary>The statement to run: the selection, or the whole text.</summary>
        public string SendSql() { return EditorControl.SendSql(); }

        /// <summary>Enables the "execute statement" command when there is text to run.</summary>
        public void ExecuteSqlStatementUpdate(BarItem item)
        {
            if (item != null) item.Enabled = Connection != null && !string.IsNullOrEmpty(EditorControl.Editor.Text);
        }
    }
}
