// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        public FixedStyle Fixed { get; set; }
        /// <summary>The view the column belongs to (set when the view's columns are read).</summary>
        public DevExpress.XtraGrid.Views.Grid.GridView View { get; set; }
        /// <summary>The column's index in its view.</summary>
        public int ColumnHandle { get { return View == null ? -1 : View.Columns.IndexOf(this); } }
    }
}
