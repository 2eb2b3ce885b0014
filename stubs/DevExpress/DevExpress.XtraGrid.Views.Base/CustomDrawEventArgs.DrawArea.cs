// Stand-in for DevExpress XtraGrid (not served): where to draw an element.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class CustomDrawEventArgs
    {
        public Graphics Graphics { get; set; }
        public Rectangle Bounds { get; set; }
        public bool Handled { get; set; }
    }
}
