// Stand-in for DevExpress Utils (not served): where and with what an element is drawn.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public partial class GraphicsInfoArgs
    {
        public GraphicsInfoArgs(GraphicsCache cache, Rectangle bounds)
        {
            Cache = cache;
            Bounds = bounds;
        }

        public GraphicsCache Cache { get; private set; }
        public Rectangle Bounds { get; private set; }
    }
}
