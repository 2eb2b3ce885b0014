// Stand-in for DevExpress XtraVerticalGrid (not served): a property-grid row with several editors side by side.
namespace DevExpress.XtraVerticalGrid.Rows
{
    public partial class MultiEditorRow : BaseRow
    {
    }
}
