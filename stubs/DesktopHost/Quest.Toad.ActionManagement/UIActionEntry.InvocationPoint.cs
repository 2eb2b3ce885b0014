// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ActionManagement
{
    public partial class UIActionEntry
    {
        /// <summary>Where the action was invoked (the same as UIInvocationPoint).</summary>
        public UIInvocationPoint InvocationPoint { get { return UIInvocationPoint; } }
    }
}
