// Stand-in for DevExpress XtraGrid (not served): draws an advanced banded grid view.
using DevExpress.XtraGrid.Views.Grid.Drawing;

namespace DevExpress.XtraGrid.Views.BandedGrid.Drawing
{
    public partial class AdvBandedGridPainter : GridPainter
    {
        public AdvBandedGridPainter(AdvBandedGridView view) : base(view) { }
    }
}
