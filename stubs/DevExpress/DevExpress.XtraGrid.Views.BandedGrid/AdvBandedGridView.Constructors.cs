// Stand-in for DevExpress XtraGrid (not served): an advanced banded view made for a grid control.
namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public partial class AdvBandedGridView
    {
        public AdvBandedGridView()
        {
        }

        public AdvBandedGridView(GridControl grid)
        {
            GridControl = grid;
        }
    }
}
