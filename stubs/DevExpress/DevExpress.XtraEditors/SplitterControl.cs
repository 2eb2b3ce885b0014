// Stand-in for DevExpress XtraEditors (not served): a splitter between docked controls.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class SplitterControl : Splitter
    {
    }
}
