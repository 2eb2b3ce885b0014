// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Doe
{
    public partial class ScriptErrorCollection
    {
        public ScriptErrorCollection() { }
        public ScriptErrorCollection(System.Collections.Generic.IEnumerable<ScriptError> errors) : base(errors) { }
    }
}
