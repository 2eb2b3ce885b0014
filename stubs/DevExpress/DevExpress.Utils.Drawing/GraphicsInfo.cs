// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;

namespace DevExpress.Utils.Drawing
{
    /// <summary>A drawing surface lent for measuring: AddGraphics hands one out, ReleaseGraphics gives it back.</summary>
    public class GraphicsInfo
    {
        private Bitmap bitmap;
        private Graphics graphics;
        private int users;

        /// <summary>The given graphics, or (for null) a surface for measuring.</summary>
        public Graphics AddGraphics(Graphics g)
        {
            users++;
            if (g != null)
                return g;
            if (graphics == null)
            {
                bitmap = new Bitmap(1, 1);
                graphics = Graphics.FromImage(bitmap);
            }
            return graphics;
        }

        public void ReleaseGraphics()
        {
            if (users > 0 && --users == 0 && graphics != null)
            {
                graphics.Dispose();
                bitmap.Dispose();
                graphics = null;
                bitmap = null;
            }
        }
    }
}
