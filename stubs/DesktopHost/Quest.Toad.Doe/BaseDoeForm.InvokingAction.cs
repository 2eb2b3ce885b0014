// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Doe
{
    public partial class BaseDoeForm
    {
        /// <summary>The action the editor was opened by (none: an empty ID).</summary>
        public DoeInvokingAction InvokingAction { get; set; } = new DoeInvokingAction(string.Empty);
    }
}
