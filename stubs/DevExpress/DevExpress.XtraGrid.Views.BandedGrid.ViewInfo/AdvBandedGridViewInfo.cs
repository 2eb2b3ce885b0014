// Stand-in for DevExpress XtraGrid (not served): the laid-out state of an advanced banded grid view.
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace DevExpress.XtraGrid.Views.BandedGrid.ViewInfo
{
    public partial class AdvBandedGridViewInfo : GridViewInfo
    {
        public AdvBandedGridViewInfo(AdvBandedGridView view) : base(view) { }
    }
}
