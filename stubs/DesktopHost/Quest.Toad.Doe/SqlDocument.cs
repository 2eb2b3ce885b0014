// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;
using Quest.Toad.Editor;

namespace Quest.Toad.Doe
{
    /// <summary>Opens new SQL editor documents (an editor window with the script).</summary>
    public class SqlDocument : ISqlDocument
    {
        private readonly EditorForm _editor;

        private SqlDocument(EditorForm editor) { _editor = editor; }

        public static ISqlDocument NewSqlDocument()
        {
            var editor = new EditorForm();
            editor.Show();
            return new SqlDocument(editor);
        }

        public void SetConnection(IConnection connection) { _editor.SetConnection(connection); }

        /// <summary>Puts the script in the editor with the cursor at its start.</summary>
        public void ReceiveSqlResetCursor(string sql) { _editor.ReceiveSql(sql); }
    }
}
