// Stand-in for DevExpress XtraGrid (not served): what a grid view is drawn with.
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Views.Grid.Drawing
{
    public partial class GridViewDrawArgs
    {
        public GraphicsCache Cache { get; set; }
    }
}
