// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Repository
{
    public partial class RepositoryItemMemoEdit
    {
        public ScrollBars ScrollBars { get; set; }
    }
}
