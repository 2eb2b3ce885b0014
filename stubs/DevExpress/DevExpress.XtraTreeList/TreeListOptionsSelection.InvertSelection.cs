// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraTreeList
{
    public partial class TreeListOptionsSelection
    {
        public bool InvertSelection { get; set; }
    }
}
