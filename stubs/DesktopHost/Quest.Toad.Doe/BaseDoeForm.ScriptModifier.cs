// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Doe
{
    public partial class BaseDoeForm
    {
        /// <summary>Lets an editor change the script before it runs (e.g. to schedule it instead); unchanged by default.</summary>
        protected virtual ScriptInfo ScriptModifier(ScriptInfo originalScript) { return originalScript; }
    }
}
