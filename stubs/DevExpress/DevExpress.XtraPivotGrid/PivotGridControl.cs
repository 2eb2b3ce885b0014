// Stand-in for DevExpress XtraPivotGrid (not served): a pivot table shown over its data source (a grid of the source rows here).
using System.Windows.Forms;

namespace DevExpress.XtraPivotGrid
{
    public partial class PivotGridControl : DataGridView
    {
        public PivotGridControl()
        {
            ReadOnly = true;
            AllowUserToAddRows = false;
        }
    }
}
