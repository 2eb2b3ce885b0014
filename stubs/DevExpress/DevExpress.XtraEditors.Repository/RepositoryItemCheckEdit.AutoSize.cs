// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit
    {
        public bool AutoWidth { get; set; }
        public bool AutoHeight { get; set; } = true;
    }
}
