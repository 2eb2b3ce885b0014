// Stand-in for DevExpress XtraGrid (not served): a visible row of a grid view.
namespace DevExpress.XtraGrid.Views.Grid.ViewInfo
{
    public partial class GridRow
    {
    }
}
