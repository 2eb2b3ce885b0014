// Stand-in for DevExpress XtraGrid (not served): the painters of a grid's elements.
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Drawing
{
    public partial class GridElementsPainter
    {
        public ObjectPainter DetailButton { get; } = new ObjectPainter();
        public ObjectPainter Column { get; } = new ObjectPainter();
    }
}
