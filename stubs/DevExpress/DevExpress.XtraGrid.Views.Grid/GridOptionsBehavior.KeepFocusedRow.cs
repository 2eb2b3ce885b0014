// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsBehavior
    {
        public bool KeepFocusedRowOnUpdate { get; set; } = true;
    }
}
