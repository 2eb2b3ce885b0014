// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemComboBox
    {
        public bool CaseSensitiveSearch { get; set; }
    }
}
