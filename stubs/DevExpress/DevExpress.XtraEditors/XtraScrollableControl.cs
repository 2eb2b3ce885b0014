// Stand-in for DevExpress XtraEditors (not served): a scrolling surface (a WinForms ScrollableControl).
using System.Windows.Forms;

namespace DevExpress.XtraEditors
{
    public partial class XtraScrollableControl : ScrollableControl
    {
        public XtraScrollableControl()
        {
            AutoScroll = true;
        }
    }
}
