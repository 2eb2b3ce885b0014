// Stand-in for DevExpress XtraGrid (not served): the laid-out state of one data row.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridDataRowInfo
    {
        public int RowHandle { get; set; }
        public Rectangle Bounds { get; set; }
        public int RowLineHeight { get; set; }
    }
}
