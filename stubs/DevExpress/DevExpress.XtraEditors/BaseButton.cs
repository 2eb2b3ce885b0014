// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    /// <summary>A button (a WinForms Button).</summary>
    public class BaseButton : Button { }
}
