// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Columns
{
    public partial class GridColumn
    {
        /// <summary>The hint shown over the column header.</summary>
        public string ToolTip { get; set; }
    }
}
