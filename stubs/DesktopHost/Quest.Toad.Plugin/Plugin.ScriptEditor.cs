// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Util;

namespace Quest.Toad.Plugin
{
    public static partial class Plugin
    {
        /// <summary>Opens a new SQL editor on the connection with the script in it.</summary>
        public static EditorForm OpenScriptInEditor(string sql, IConnection connection)
        {
            EditorForm editor = new EditorForm();
            editor.Connection = connection;
            editor.ReceiveSql(sql);
            if (Global.MainForm != null)
                Global.MainForm.AddDocument(editor);
            return editor;
        }
    }
}
