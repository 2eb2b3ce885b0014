// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ActionManagement
{
    public partial class UIActionEntry
    {
        /// <summary>The node the action was invoked on.</summary>
        public Quest.Toad.Trl.ITrl GetContextTrl() { return GetContextTrl(this); }
    }
}
