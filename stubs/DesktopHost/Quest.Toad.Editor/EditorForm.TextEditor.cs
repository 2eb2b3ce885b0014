// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Editor
{
    public partial class EditorForm
    {
        /// <summary>The editor's text control.</summary>
        public ActiproSoftware.SyntaxEditor.SyntaxEditor Editor { get { return EditorControl.Editor; } }

        /// <summary>Whether the editor holds a database script of its own (generated SQL then goes to another editor).</summary>
        public bool DatabaseScript { get; set; }
    }
}
