// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.DatabaseMap.ViewModel
{
    public partial class VisualVertex
    {
        /// <summary>Whether the vertex is hidden by the legend's object type filter.</summary>
        public bool IsHidden { get; set; }
    }
}
