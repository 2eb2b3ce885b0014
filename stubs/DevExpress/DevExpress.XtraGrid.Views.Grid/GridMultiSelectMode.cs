// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Grid
{
    /// <summary>What a multi-selection selects.</summary>
    public enum GridMultiSelectMode { RowSelect, CellSelect, CheckBoxRowSelect }
}
