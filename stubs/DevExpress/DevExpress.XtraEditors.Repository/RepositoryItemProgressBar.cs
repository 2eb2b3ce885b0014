// Stand-in for DevExpress XtraEditors (not served): the settings of a progress bar shown in a grid cell.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemProgressBar : RepositoryItem
    {
    }
}
