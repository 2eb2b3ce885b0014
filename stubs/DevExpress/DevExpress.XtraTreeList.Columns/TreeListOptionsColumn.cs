// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList.Columns
{
    /// <summary>Options of a tree column: the grid column's, except that sorting is allowed or not (a plain bool).</summary>
    public class TreeListOptionsColumn : DevExpress.XtraGrid.Columns.OptionsColumn
    {
        public new bool AllowSort { get; set; } = true;
    }
}
