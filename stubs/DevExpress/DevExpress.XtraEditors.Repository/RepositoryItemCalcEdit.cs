// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Repository
{
    /// <summary>A numeric editor with a calculator drop-down (a numeric text editor here).</summary>
    public partial class RepositoryItemCalcEdit : RepositoryItemSpinEdit
    {
    }
}
