// Stand-in for DevExpress Utils (not served): draws an element with a given painter.
namespace DevExpress.Utils.Drawing
{
    public partial class ObjectPainter
    {
        public static void DrawObject(GraphicsCache cache, ObjectPainter painter, ObjectInfoArgs e)
        {
            if (painter == null || e == null)
                return;
            e.Cache = cache;
            painter.DrawObject(e);
        }

        public virtual void DrawObject(ObjectInfoArgs e)
        {
            if (e == null || e.Cache == null || e.Cache.Graphics == null) return;
            System.Windows.Forms.ControlPaint.DrawBorder3D(e.Cache.Graphics, e.Bounds);
        }

        /// <summary>Works out the inner parts of the element from its bounds (nothing more to lay out here).</summary>
        public virtual void CalcObjectBounds(ObjectInfoArgs e)
        {
        }
    }
}
