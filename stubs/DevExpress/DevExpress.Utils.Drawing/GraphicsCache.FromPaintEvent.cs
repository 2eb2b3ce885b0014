// Stand-in for DevExpress Utils (not served): a drawing cache over a paint event.
namespace DevExpress.Utils.Drawing
{
    public partial class GraphicsCache
    {
        public GraphicsCache(System.Windows.Forms.PaintEventArgs e) : this(e.Graphics)
        {
        }
    }
}
