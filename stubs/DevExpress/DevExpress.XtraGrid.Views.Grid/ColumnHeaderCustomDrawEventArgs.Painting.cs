// Stand-in for DevExpress (not served): only the members the parts call.
using DevExpress.Utils.Drawing;
using DevExpress.XtraGrid.Drawing;
namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class ColumnHeaderCustomDrawEventArgs
    {
        private GridColumnInfoArgs info;
        public GridColumnInfoArgs Info { get { return info ?? (info = new GridColumnInfoArgs(Column) { Bounds = Bounds, Caption = Column == null ? null : Column.Caption }); } }
        public ObjectPainter Painter { get; } = new ObjectPainter();
    }
}
