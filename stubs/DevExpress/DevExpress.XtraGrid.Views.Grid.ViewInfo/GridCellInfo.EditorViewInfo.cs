// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraEditors.ViewInfo;

namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridCellInfo
    {
        /// <summary>How the cell's editor draws it.</summary>
        public BaseEditViewInfo ViewInfo { get; } = new BaseEditViewInfo();
    }
}
