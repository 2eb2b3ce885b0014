// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
namespace DevExpress.XtraEditors.Repository
{
    /// <summary>An editor that shows an image in a cell.</summary>
    public partial class RepositoryItemImageEdit : RepositoryItem
    {
    }
}
