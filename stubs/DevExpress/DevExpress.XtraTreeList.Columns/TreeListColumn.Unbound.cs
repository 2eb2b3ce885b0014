// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListColumn
    {
        /// <summary>Type of an unbound column's values (Bound: the column shows a data field).</summary>
        public DevExpress.XtraTreeList.Data.UnboundColumnType UnboundType { get; set; }
    }
}
