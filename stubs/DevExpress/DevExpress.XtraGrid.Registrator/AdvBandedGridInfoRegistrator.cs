// Stand-in for DevExpress XtraGrid (not served): creates the advanced banded grid view.
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.BandedGrid;

namespace DevExpress.XtraGrid.Registrator
{
    public partial class AdvBandedGridInfoRegistrator : GridInfoRegistrator
    {
        public override string ViewName { get { return "AdvBandedGridView"; } }
        public override BaseView CreateView(GridControl grid) { return new AdvBandedGridView(); }
    }
}
