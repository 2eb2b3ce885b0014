// Stand-in for DevExpress (not served): members the DorleRia compare UI (046) calls.
using DevExpress.Utils;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridViewAppearances
    {
        public AppearanceObject EvenRow { get; } = new AppearanceObject();
        public AppearanceObject OddRow { get; } = new AppearanceObject();
        public AppearanceObject HideSelectionRow { get; } = new AppearanceObject();
        public AppearanceObject Empty { get; } = new AppearanceObject();
    }
}
