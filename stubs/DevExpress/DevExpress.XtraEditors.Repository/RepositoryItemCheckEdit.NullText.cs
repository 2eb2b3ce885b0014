// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemCheckEdit
    {
        public string NullText { get; set; }
    }
}
