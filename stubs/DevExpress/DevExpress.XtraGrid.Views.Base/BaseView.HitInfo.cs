// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Drawing;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class BaseView
    {
        /// <summary>What is at a point of the view (a grid view's row/column hit).</summary>
        public object CalcHitInfo(Point point)
        {
            var g = this as DevExpress.XtraGrid.Views.Grid.GridView;
            return g == null ? null : g.CalcHitInfo(point);
        }
    }
}
