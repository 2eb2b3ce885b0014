// Stand-in for the desktop host's pivot grid control: the grid with its grand-total captions.
using DevExpress.XtraPivotGrid;

namespace Quest.Toad.PivotGrid
{
    public class ToadPivotGrid : PivotGridControl
    {
        public string GrandTotalColumnName { get; set; } = "Grand Total";
        public string GrandTotalRowName { get; set; } = "Grand Total";
    }
}
