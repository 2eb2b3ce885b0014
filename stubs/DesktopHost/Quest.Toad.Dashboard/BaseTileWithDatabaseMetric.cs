// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;

namespace Quest.Toad.Dashboard
{
    /// <summary>A tile with a selector strip (database, cache...) above its chart.</summary>
    public class BaseTileWithDatabaseMetric : BaseTileInfoControl
    {
        public BaseTileWithDatabaseMetric()
        {
            DatabaseMetricControl = new DatabaseMetricControl { Dock = DockStyle.Top };
            Controls.Add(DatabaseMetricControl);
        }

        public DatabaseMetricControl DatabaseMetricControl { get; private set; }
    }
}
