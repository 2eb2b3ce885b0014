// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;
namespace DevExpress.Utils
{
    public partial class AppearanceObject
    {
        public AppearanceObject(AppearanceObject main) : this() { if (main != null) { Font = main.Font; BackColor = main.BackColor; ForeColor = main.ForeColor; } }
        public static Font DefaultFont { get { return SystemFonts.DefaultFont; } }
        public void DrawString(DevExpress.Utils.Drawing.GraphicsCache cache, string text, Rectangle bounds)
        {
            if (cache == null || cache.Graphics == null) return;
            using (var brush = new SolidBrush(ForeColor.IsEmpty ? SystemColors.ControlText : ForeColor))
                cache.Graphics.DrawString(text, Font ?? DefaultFont, brush, bounds);
        }
    }
}
