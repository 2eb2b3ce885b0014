// Stand-in for DevExpress XtraGrid (not served): whether a column filters by value or by shown text.
namespace DevExpress.XtraGrid
{
    public enum ColumnFilterMode { Value, DisplayText }
}
