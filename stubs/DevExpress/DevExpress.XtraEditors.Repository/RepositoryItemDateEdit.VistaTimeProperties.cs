// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemDateEdit
    {
        public RepositoryItemDateEdit VistaTimeProperties { get { return _vista ?? (_vista = new RepositoryItemDateEdit()); } }
        private RepositoryItemDateEdit _vista;
        public string EditMask { get; set; }
    }
}
