// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ActionManagement
{
    public partial class UIInvocationPoint
    {
        /// <summary>The action invoked.</summary>
        public ActionEntry Action { get; set; }
    }
}
