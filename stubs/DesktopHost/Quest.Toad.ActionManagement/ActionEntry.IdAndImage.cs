// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.ActionManagement
{
    public partial class ActionEntry
    {
        /// <summary>The action's id (its registered name).</summary>
        public string ActionID { get { return Name; } }
        /// <summary>Index of the action's image in the shared image list.</summary>
        public int ImageIndex { get; set; }
    }
}
