// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
using System.Windows.Forms;

namespace DevExpress.XtraCharts
{
    /// <summary>A chart control (drawn by the WinForms control it derives from).</summary>
    public partial class ChartControl : Control
    {
    }
}
