// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Doe
{
    public partial class ScriptError
    {
        /// <summary>An error not tied to a page or control.</summary>
        public ScriptError(string title, string reason) : this(title, reason, null, null) { }
    }
}
