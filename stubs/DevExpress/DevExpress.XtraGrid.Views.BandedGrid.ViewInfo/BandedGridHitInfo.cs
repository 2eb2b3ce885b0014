// Stand-in for DevExpress XtraGrid (not served): what is under a point of a banded view (band headers are not
// drawn by the stand-in grid, so no point is in the band panel).
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
    public partial class BandedGridHitInfo : GridHitInfo
    {
        public bool InBandPanel { get; set; }
        public GridBand Band { get; set; }
    }
}
