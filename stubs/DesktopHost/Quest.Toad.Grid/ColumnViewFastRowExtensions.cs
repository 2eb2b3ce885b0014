// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using Quest.FastData;

namespace Quest.Toad.Grid
{
    /// <summary>The FastRow behind a row of a grid view bound to a FastTable (or to a data table).</summary>
    public static class ColumnViewFastRowExtensions
    {
        public static FastRow GetFastRow(this ColumnView view, int rowHandle)
        {
            GridView grid = view as GridView;
            if (grid == null)
                return null;
            return grid.GetRow(rowHandle) as FastRow ?? ToadGridControl.GetFastRow(grid, rowHandle);
        }
    }
}
