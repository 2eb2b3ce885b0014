// Stand-in for DevExpress XtraWaitForm (not served): a "please wait" panel with a caption and a description.
using System.Windows.Forms;

namespace DevExpress.XtraWaitForm
{
    public partial class ProgressPanel : Panel
    {
    }
}
