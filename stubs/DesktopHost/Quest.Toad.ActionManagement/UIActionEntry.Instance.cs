// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ActionManagement
{
    public partial class UIActionEntry
    {
        /// <summary>The object the action was invoked on (the window, viewer or editor).</summary>
        public object Instance { get; set; }
    }
}
