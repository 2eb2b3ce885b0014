// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Windows.Forms;

namespace DevExpress.XtraEditors.Controls
{
    public partial class CheckedListBoxItem
    {
        public CheckedListBoxItem(object value, CheckState checkState) { Value = value; CheckState = checkState; }
    }
}
