// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Filter popup options of a view.</summary>
    public partial class ColumnViewOptionsFilter
    {
        public bool AllowColumnMRUFilterList { get; set; } = true;
        public int ColumnFilterPopupMaxRecordsCount { get; set; }
        public int ColumnFilterPopupRowCount { get; set; }
    }
}
