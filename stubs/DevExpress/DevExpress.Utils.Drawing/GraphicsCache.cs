// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    /// <summary>The graphics an owner-drawn item paints on.</summary>
    public partial class GraphicsCache
    {
        public GraphicsCache(Graphics graphics) { Graphics = graphics; }
        public Graphics Graphics { get; }
    }
}
