// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.Utils.Drawing;

namespace DevExpress.XtraGrid.Views.Base
{
    public partial class RowCellCustomDrawEventArgs
    {
        private GraphicsCache cache;

        /// <summary>Pens and brushes for drawing the cell.</summary>
        public GraphicsCache Cache { get { return cache ?? (cache = new GraphicsCache(Graphics)); } }
    }
}
