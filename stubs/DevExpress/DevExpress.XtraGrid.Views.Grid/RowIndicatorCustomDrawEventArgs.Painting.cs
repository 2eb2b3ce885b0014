// Stand-in for DevExpress (not served): only the members the parts call.
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Drawing;
namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class RowIndicatorCustomDrawEventArgs
    {
        private IndicatorObjectInfoArgs info;
        public IndicatorObjectInfoArgs Info { get { return info ?? (info = new IndicatorObjectInfoArgs { Bounds = Bounds }); } }
        public ObjectPainter Painter { get; } = new ObjectPainter();
    }
}
