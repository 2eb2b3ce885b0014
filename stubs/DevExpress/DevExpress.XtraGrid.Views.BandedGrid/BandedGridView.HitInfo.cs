// Stand-in for DevExpress XtraGrid (not served): what is under a point of a banded view.
using System.Drawing;
using DevExpress.XtraGrid.Views.BandedGrid.ViewInfo;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    public partial class BandedGridView
    {
        public new BandedGridHitInfo CalcHitInfo(Point point)
        {
            DevExpress.XtraGrid.Views.Grid.ViewInfo.GridHitInfo hit = base.CalcHitInfo(point);
            return new BandedGridHitInfo { HitPoint = hit.HitPoint, RowHandle = hit.RowHandle, Column = hit.Column, HitTest = hit.HitTest };
        }
    }
}
