// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList
{
    public partial class TreeListHitInfo
    {
        /// <summary>The column at the point (the first column when on a node).</summary>
        public DevExpress.XtraTreeList.Columns.TreeListColumn Column { get; internal set; }
    }
}
