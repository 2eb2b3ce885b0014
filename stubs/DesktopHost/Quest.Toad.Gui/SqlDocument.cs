// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Gui
{
    public partial class SqlDocument
    {
        private readonly Quest.Toad.Editor.EditorForm form;
        private SqlDocument(Quest.Toad.Editor.EditorForm form) { this.form = form; }
        /// <summary>Opens a new SQL editor document on the current connection.</summary>
        public static SqlDocument NewSqlDocument()
        {
            var f = new Quest.Toad.Editor.EditorForm { Connection = Quest.Toad.Util.Global.CurrentConnection };
            if (Quest.Toad.Util.Global.MainForm != null) Quest.Toad.Util.Global.MainForm.AddDocument(f); else f.Show();
            return new SqlDocument(f);
        }
        /// <summary>Puts SQL text into the document.</summary>
        public void ReceiveSql(string sql) { form.ReceiveSql(sql); }
    }
}
