// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Editor
{
    public partial class EditorControl
    {
        public bool EditorHasText() { return !string.IsNullOrWhiteSpace(Text); }
    }
}
