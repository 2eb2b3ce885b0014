// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemSpinEdit
    {
        /// <summary>Digits of the editor's value.</summary>
        public int Precision { get; set; }
    }
}
