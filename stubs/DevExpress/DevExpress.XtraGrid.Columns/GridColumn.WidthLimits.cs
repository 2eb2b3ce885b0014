// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        public int MinWidth { get; set; }
        public int MaxWidth { get; set; }
    }
}
