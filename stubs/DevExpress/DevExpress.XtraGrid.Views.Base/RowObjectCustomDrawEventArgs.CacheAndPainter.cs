// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Base
{
    public partial class RowObjectCustomDrawEventArgs
    {
        public DevExpress.Utils.Drawing.GraphicsCache Cache { get { return new DevExpress.Utils.Drawing.GraphicsCache(Graphics); } }
        public DevExpress.Utils.Drawing.ObjectPainter Painter { get; } = new DevExpress.Utils.Drawing.ObjectPainter();
    }
}
