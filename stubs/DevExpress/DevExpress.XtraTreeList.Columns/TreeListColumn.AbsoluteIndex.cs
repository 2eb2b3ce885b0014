// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListColumn
    {
        /// <summary>The column's position among all the tree's columns.</summary>
        public int AbsoluteIndex { get; set; } = -1;
    }
}
