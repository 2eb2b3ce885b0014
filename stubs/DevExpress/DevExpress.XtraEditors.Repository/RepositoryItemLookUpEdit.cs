// Stand-in for DevExpress XtraEditors (not served): the settings of a drop-down list of values shown in a grid cell.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemLookUpEdit : RepositoryItem
    {
    }
}
