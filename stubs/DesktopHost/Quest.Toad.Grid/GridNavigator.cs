// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
namespace Quest.Toad.Grid
{
    /// <summary>The record navigator of a grid: its Append, Remove, Edit, EndEdit and CancelEdit buttons.</summary>
    public partial class GridNavigator
    {
        public GridNavigatorButtons Buttons { get; } = new GridNavigatorButtons();
    }
}
