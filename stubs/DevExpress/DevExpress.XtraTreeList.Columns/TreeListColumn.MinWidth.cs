// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListColumn
    {
        public int MinWidth { get; set; }
    }
}
