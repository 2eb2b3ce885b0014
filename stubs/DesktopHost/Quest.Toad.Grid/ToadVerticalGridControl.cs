// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Windows.Forms;
using DevExpress.XtraVerticalGrid;
using Quest.Toad.Db;

namespace Quest.Toad.Grid
{
    /// <summary>The host's record (name/value) grid: a vertical grid over a data source.</summary>
    public partial class ToadVerticalGridControl : UserControl
    {
        public ToadVerticalGridControl()
        {
            GridControl = new VGridControl { Dock = DockStyle.Fill };
            Controls.Add(GridControl);
        }
        public VGridControl GridControl { get; private set; }
        public object DataSource { get; set; }
        public Connection Connection { get; set; }
    }
}
