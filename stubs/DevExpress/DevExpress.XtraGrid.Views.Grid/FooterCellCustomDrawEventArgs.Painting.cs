// Stand-in for DevExpress (not served): only the members the parts call.
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Drawing;
namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class FooterCellCustomDrawEventArgs
    {
        private FooterCellInfoArgs info;
        public FooterCellInfoArgs Info { get { return info ?? (info = new FooterCellInfoArgs { Column = Column, Bounds = Bounds }); } }
        public ObjectPainter Painter { get; } = new ObjectPainter();
    }
}
