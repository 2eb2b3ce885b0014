// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsFind
    {
        public bool AllowFindPanel { get; set; } = true;
        public bool ClearFindOnClose { get; set; }
        public bool ShowFindButton { get; set; } = true;
    }
}
