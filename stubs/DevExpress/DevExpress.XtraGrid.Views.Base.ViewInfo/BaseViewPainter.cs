// Stand-in for DevExpress XtraGrid (not served): draws a view from its view info.
namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public partial class BaseViewPainter
    {
        public BaseViewPainter(BaseView view) { View = view; }
        public BaseView View { get; private set; }
    }
}
