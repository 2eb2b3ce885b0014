// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class RowCellCustomDrawEventArgs
    {
        private GridCellInfo cell;
        /// <summary>The cell being drawn.</summary>
        public GridCellInfo Cell { get { return cell ?? (cell = new GridCellInfo { Bounds = Bounds, CellValue = CellValue }); } }
    }
}
