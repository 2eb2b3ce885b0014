// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;
namespace DevExpress.Utils.Drawing
{
    public class StyleObjectInfoArgs
    {
        public StyleObjectInfoArgs(GraphicsCache cache, Rectangle bounds, DevExpress.Utils.AppearanceObject appearance)
        {
            Cache = cache; Bounds = bounds; Appearance = appearance;
        }
        public GraphicsCache Cache { get; private set; }
        public Rectangle Bounds { get; private set; }
        public DevExpress.Utils.AppearanceObject Appearance { get; private set; }
    }
}
