// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Editor
{
    public partial class EditorControl
    {
        /// <summary>Inserts a named code snippet at the caret (its name as a comment placeholder here).</summary>
        public void InsertSnippet(string name) { Text = (Text ?? string.Empty) + "/* " + name + " */" + System.Environment.NewLine; }
    }
}
