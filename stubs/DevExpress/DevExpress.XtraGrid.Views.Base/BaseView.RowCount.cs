// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraGrid.Views.Base
{
    public partial class BaseView
    {
        /// <summary>The number of rows the view shows (a grid view's own count).</summary>
        public int RowCount { get { var g = this as DevExpress.XtraGrid.Views.Grid.GridView; return g == null ? 0 : g.RowCount; } }
    }
}
