// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItem
    {
        /// <summary>The wait (ms) before a buffered edit-value change is raised.</summary>
        public int EditValueChangedDelay { get; set; }

        /// <summary>Whether edit-value changes are raised at once or after the delay.</summary>
        public DevExpress.XtraEditors.Controls.EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
    }
}
