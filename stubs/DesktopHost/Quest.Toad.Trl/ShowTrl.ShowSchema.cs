// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Trl
{
    public partial class ShowTrl
    {
        /// <summary>Whether the names in the tab are shown with their schema.</summary>
        public bool ShowSchema { get; set; } = true;
    }
}
