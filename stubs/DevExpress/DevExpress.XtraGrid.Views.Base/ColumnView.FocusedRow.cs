// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraGrid.Views.Base
{
    public partial class ColumnView
    {
        /// <summary>The focused row of the view (a grid view's own one).</summary>
        public int FocusedRowHandle
        {
            get { var g = this as DevExpress.XtraGrid.Views.Grid.GridView; return g == null ? DevExpress.XtraGrid.Views.Grid.GridView.InvalidRowHandle : g.FocusedRowHandle; }
            set { var g = this as DevExpress.XtraGrid.Views.Grid.GridView; if (g != null) g.FocusedRowHandle = value; }
        }
    }
}
