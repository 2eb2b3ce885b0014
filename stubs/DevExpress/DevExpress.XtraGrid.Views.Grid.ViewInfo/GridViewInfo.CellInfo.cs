// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridViewInfo
    {
        /// <summary>The drawing information of a cell (the stand-in lays out no cells: an empty cell at the origin).</summary>
        public GridCellInfo GetGridCellInfo(int rowHandle, GridColumn column)
        {
            return new GridCellInfo();
        }
    }
}
