// Stand-in for DevExpress XtraGrid (not served): the laid-out state of a view (where each element is drawn).
namespace DevExpress.XtraGrid.Views.Base.ViewInfo
{
    public partial class BaseViewInfo
    {
        public BaseViewInfo(BaseView view) { View = view; }
        public BaseView View { get; private set; }
    }
}
