// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    public partial class GraphicsCache
    {
        public Pen GetPen(Color color) { return new Pen(color); }
        public Brush GetSolidBrush(Color color) { return new SolidBrush(color); }
    }
}
