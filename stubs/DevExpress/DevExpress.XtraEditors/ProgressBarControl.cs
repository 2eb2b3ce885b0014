// Stand-in for DevExpress XtraEditors (not served): a progress bar.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class ProgressBarControl : ProgressBar
    {
    }
}
