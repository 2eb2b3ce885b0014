// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;
namespace DevExpress.XtraGrid.Views.Base
{
    public partial class RowObjectCustomDrawEventArgs : System.EventArgs
    {
        public RowObjectCustomDrawEventArgs(Graphics graphics, Rectangle bounds, int rowHandle)
        {
            Graphics = graphics;
            Bounds = bounds;
            RowHandle = rowHandle;
            Appearance = new DevExpress.Utils.AppearanceObject();
        }

        public Graphics Graphics { get; private set; }
        public Rectangle Bounds { get; private set; }
        public int RowHandle { get; private set; }
        public DevExpress.Utils.AppearanceObject Appearance { get; private set; }
        public bool Handled { get; set; }
    }
}
