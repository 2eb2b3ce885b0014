// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Repository
{
    /// <summary>The settings of a grid cell editor whose long text opens in a larger memo box.</summary>
    public partial class RepositoryItemMemoExEdit : RepositoryItemMemoEdit
    {
    }
}
