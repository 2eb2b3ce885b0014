// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Repository
{
    /// <summary>A combo box editor whose items carry images (shown as text here).</summary>
    public partial class RepositoryItemImageComboBox : RepositoryItemComboBox
    {
    }
}
