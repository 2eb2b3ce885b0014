// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Base
{
    /// <summary>Identifies the grid cell a tooltip belongs to.</summary>
    public partial class CellToolTipInfo
    {
        public CellToolTipInfo(int rowHandle, DevExpress.XtraGrid.Columns.GridColumn column, string kind) { RowHandle = rowHandle; Column = column; Kind = kind; }
        public int RowHandle { get; private set; }
        public DevExpress.XtraGrid.Columns.GridColumn Column { get; private set; }
        public string Kind { get; private set; }
    }
}
