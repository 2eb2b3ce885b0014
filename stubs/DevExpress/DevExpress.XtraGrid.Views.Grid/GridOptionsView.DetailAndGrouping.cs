// Stand-in for DevExpress XtraGrid (not served): a grid view's display options are an options group.
using DevExpress.Utils.Controls;

namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridOptionsView : BaseOptions
    {
            public bool ShowDetailButtons { get; set; } = true;
        public bool ShowGroupedColumns { get; set; }
    }
}
