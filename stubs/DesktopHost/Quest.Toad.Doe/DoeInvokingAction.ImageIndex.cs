// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Doe
{
    public partial class DoeInvokingAction
    {
        /// <summary>The image of the action's menu command (-1: none).</summary>
        public int ImageIndex { get; set; } = -1;
    }
}
