// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Toad.Dashboard
{
    /// <summary>The strip at the top of a metric tile: a titled selector (database, cache...) and the metric's value.</summary>
    public class DatabaseMetricControl : UserControl
    {
        private readonly Label _title = new Label { Dock = DockStyle.Left, AutoSize = true };
        private readonly Label _metric = new Label { Dock = DockStyle.Right, AutoSize = true };

        public DatabaseMetricControl()
        {
            Height = 24;
            DatabaseControl = new ComboBoxEdit { Dock = DockStyle.Fill };
            Controls.Add(DatabaseControl);
            Controls.Add(_title);
            Controls.Add(_metric);
        }

        public string DatabaseTitle { get { return _title.Text; } set { _title.Text = value; } }
        public ComboBoxEdit DatabaseControl { get; private set; }
        public bool ShowMetric { get { return _metric.Visible; } set { _metric.Visible = value; } }
        public string Metric { get { return _metric.Text; } set { _metric.Text = value; } }
    }
}
