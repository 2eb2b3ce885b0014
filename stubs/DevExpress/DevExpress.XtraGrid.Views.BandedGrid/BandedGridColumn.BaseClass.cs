// Stand-in for DevExpress (not served): only the members the parts call.
using DevExpress.XtraGrid.Columns;

namespace DevExpress.XtraGrid.Views.BandedGrid
{
    /// <summary>A banded view's column is a grid column.</summary>
    public partial class BandedGridColumn : GridColumn
    {
    }
}
