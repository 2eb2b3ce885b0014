// Stand-in for DevExpress XtraGrid (not served): the namespace the parts import; nothing of it is called.
namespace DevExpress.XtraGrid.Columns.ExcelColumns
{
    internal static class NamespaceMarker { }
}
