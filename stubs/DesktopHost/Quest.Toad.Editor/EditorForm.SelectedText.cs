// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Editor
{
    public partial class EditorForm
    {
        /// <summary>The text selected in the editor (empty when none is).</summary>
        public string EditorSelectedText { get { return EditorControl.Editor.SelectedText ?? string.Empty; } }
    }
}
