// Stand-in for DevExpress XtraGrid (not served): the row to show or hide.
namespace DevExpress.XtraGrid.Views.Base
{
    public partial class RowFilterEventArgs
    {
        public int ListSourceRow { get; set; }
        public bool Visible { get; set; } = true;
        public bool Handled { get; set; }
    }
}
