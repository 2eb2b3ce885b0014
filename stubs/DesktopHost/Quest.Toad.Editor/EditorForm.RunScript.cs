// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Editor
{
    public partial class EditorForm
    {
        /// <summary>Runs the editor's text as a script.</summary>
        public void ExecuteSqlScript() { ExecuteSqlScript(true); }
    }
}
