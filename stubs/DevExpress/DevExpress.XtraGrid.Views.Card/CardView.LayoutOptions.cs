// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using DevExpress.XtraGrid.Views.Base;

namespace DevExpress.XtraGrid.Views.Card
{
    public partial class CardView
    {
        public int DetailHeight { get; set; }
        public int FocusedCardTopFieldIndex { get; set; }
        public int MaximumCardColumns { get; set; }
        public int MaximumCardRows { get; set; }
        public ColumnViewOptionsFilter OptionsFilter { get; } = new ColumnViewOptionsFilter();
        public ScrollVisibility VertScrollVisibility { get; set; }
    }
}
