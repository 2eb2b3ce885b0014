// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using Quest.Toad.Trl;

namespace Quest.Toad.Editor
{
    public partial class EditorForm
    {
        /// <summary>Opens a new, empty editor on the node's connection.</summary>
        public static EditorForm NewEditorForm(ITrl trl)
        {
            var editor = new EditorForm();
            if (trl != null)
                editor.Connection = trl.Connection;
            editor.Show();
            return editor;
        }
    }
}
