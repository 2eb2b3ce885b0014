// Stand-in for DevExpress XtraEditors (not served): two panels with a splitter between.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class SplitContainerControl : SplitContainer
    {
    }
}
