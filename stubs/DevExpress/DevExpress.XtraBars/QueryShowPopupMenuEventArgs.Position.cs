// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;
using System.Windows.Forms;

namespace DevExpress.XtraBars
{
    public partial class QueryShowPopupMenuEventArgs
    {
        /// <summary>Screen point the menu opens at (the mouse position when it was asked for).</summary>
        public Point Position { get; set; } = Control.MousePosition;
    }
}
