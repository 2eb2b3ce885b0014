// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;
using DevExpress.Utils.Drawing;

namespace DevExpress.Utils
{
    public partial class AppearanceObject
    {
        public void DrawBackground(Graphics graphics, GraphicsCache cache, Rectangle bounds)
        {
            using (Brush brush = new SolidBrush(BackColor.IsEmpty ? SystemColors.Window : BackColor))
                graphics.FillRectangle(brush, bounds);
        }

        public Brush GetForeBrush(GraphicsCache cache)
        {
            return new SolidBrush(ForeColor.IsEmpty ? SystemColors.WindowText : ForeColor);
        }
    }
}
