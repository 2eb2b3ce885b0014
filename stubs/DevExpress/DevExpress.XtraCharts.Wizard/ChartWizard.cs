// Stand-in for DevExpress XtraCharts (not served): only the members the parts call.
namespace DevExpress.XtraCharts.Wizard
{
    /// <summary>The chart designer; not available here, so it shows nothing and leaves the chart unchanged.</summary>
    public class ChartWizard
    {
        public ChartWizard(ChartControl chart) { Chart = chart; }

        public ChartControl Chart { get; private set; }

        public System.Windows.Forms.DialogResult ShowDialog() { return System.Windows.Forms.DialogResult.Cancel; }
    }
}
