// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Doe
{
    /// <summary>The action an editor was opened by (its ID names the menu command).</summary>
    public partial class DoeInvokingAction
    {
        public DoeInvokingAction(string actionId) { ActionID = actionId; }

        public string ActionID { get; private set; }
    }
}
