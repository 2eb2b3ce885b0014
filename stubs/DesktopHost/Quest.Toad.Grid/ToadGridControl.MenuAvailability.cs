// Stand-in for the desktop host's data grid: which of its menu commands are offered.
namespace Quest.Toad.Grid
{
    public partial class ToadGridControl
    {
        public bool AllowApplyToAllGrids { get; set; } = true;
        public bool AllowDataHistogram { get; set; } = true;
        public bool AllowPrint { get; set; } = true;
        public bool AllowPublishing { get; set; } = true;
        public bool IsToadDimensionalItemVisible { get; set; } = true;
    }
}
