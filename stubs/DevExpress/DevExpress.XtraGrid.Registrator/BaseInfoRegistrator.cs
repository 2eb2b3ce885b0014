// Stand-in for DevExpress XtraGrid (not served): creates one kind of view, its view info and its painter.
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Base.ViewInfo;

namespace DevExpress.XtraGrid.Registrator
{
    public abstract partial class BaseInfoRegistrator
    {
        public abstract string ViewName { get; }
        public virtual BaseView CreateView(GridControl grid) { return null; }
        public virtual BaseViewInfo CreateViewInfo(BaseView view) { return null; }
        public virtual BaseViewPainter CreatePainter(BaseView view) { return null; }
    }
}
