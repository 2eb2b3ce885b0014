// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Db;
using Quest.Toad.Editor;
using Quest.Toad.Util;

namespace Quest.Toad.Doe.Base
{
    /// <summary>Lets the user pick the editor generated SQL goes to; here a new editor on the connection is opened.</summary>
    public static partial class SelectEditorForm
    {
        public static EditorForm SelectEditor(IConnection connection, bool allowNew)
        {
            EditorForm editor = new EditorForm();
            editor.Connection = connection;
            if (Global.MainForm != null)
                Global.MainForm.AddDocument(editor);
            return editor;
        }
    }
}
