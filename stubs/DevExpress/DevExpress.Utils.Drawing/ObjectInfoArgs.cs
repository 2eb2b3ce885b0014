// Stand-in for DevExpress Utils (not served): an element to draw: where, and with what.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public partial class ObjectInfoArgs
    {
        public ObjectInfoArgs() { }
        public ObjectInfoArgs(Rectangle bounds) { Bounds = bounds; }
        public GraphicsCache Cache { get; set; }
        public Rectangle Bounds { get; set; }
    }
}
