// Stand-in for DevExpress WPF (not served): a tab page (the WPF TabItem).
using System.Windows.Controls;

namespace DevExpress.Xpf.Core
{
    public partial class DXTabItem : TabItem
    {
    }
}
