// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Editor
{
    /// <summary>The editor toolbar's "set user" box: the user (schema) the editor's statements run as.</summary>
    public class ActionBarSetUser
    {
        private readonly EditorForm _editor;

        private ActionBarSetUser(EditorForm editor) { _editor = editor; }

        public static ActionBarSetUser Instance(EditorForm editor) { return new ActionBarSetUser(editor); }

        public string Text { get { return _editor == null ? string.Empty : _editor.SelectedUser ?? string.Empty; } }
    }
}
