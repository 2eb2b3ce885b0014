// Stand-in for DevExpress XtraEditors (not served): a progress bar that only shows activity.
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class MarqueeProgressBarControl : ProgressBar
    {
        public MarqueeProgressBarControl() { Style = ProgressBarStyle.Marquee; }
    }
}
