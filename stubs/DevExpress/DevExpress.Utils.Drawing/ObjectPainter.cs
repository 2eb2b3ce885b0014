// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;
namespace DevExpress.Utils.Drawing
{
    /// <summary>Draws an element's background in its appearance.</summary>
    public partial class ObjectPainter
    {
        public virtual void DrawObject(StyleObjectInfoArgs e)
        {
            if (e.Cache == null || e.Cache.Graphics == null) return;
            using (var brush = new SolidBrush(e.Appearance.BackColor.IsEmpty ? SystemColors.Control : e.Appearance.BackColor))
                e.Cache.Graphics.FillRectangle(brush, e.Bounds);
        }
    }
}
