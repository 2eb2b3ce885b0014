// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemMemoEdit
    {
        public bool AcceptsReturn { get; set; } = true;
    }
}
