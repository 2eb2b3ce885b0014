// Stand-in for DevExpress XtraGrid (not served): draws a grid view.
using DevExpress.XtraGrid.Views.Base.ViewInfo;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.Drawing
{
    public partial class GridPainter : BaseViewPainter
    {
        public GridPainter(GridView view) : base(view) { }

        public DevExpress.XtraGrid.Drawing.GridElementsPainter ElementsPainter { get; } = new DevExpress.XtraGrid.Drawing.GridElementsPainter();

        /// <summary>
        /// Draws nothing here; DevExpress draws the cell.
        /// </summary>
        protected virtual void DrawRowCell(GridViewDrawArgs e, GridCellInfo cell) { }
    }
}
