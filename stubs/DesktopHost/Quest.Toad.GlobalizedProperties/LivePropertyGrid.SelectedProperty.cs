// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.GlobalizedProperties
{
    public partial class LivePropertyGrid
    {
        /// <summary>The name of the property selected in the grid.</summary>
        public string SelectedProperty { get { return SelectedGridItem == null ? null : SelectedGridItem.Label; } set { } }
    }
}
