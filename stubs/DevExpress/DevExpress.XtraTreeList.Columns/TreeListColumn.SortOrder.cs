// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Columns
{
    public partial class TreeListColumn
    {
        public SortOrder SortOrder { get; set; }
    }
}
