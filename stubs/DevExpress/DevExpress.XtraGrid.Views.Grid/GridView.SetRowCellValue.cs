// Stand-in for DevExpress (not served): only the members the parts call.
namespace DevExpress.XtraGrid.Views.Grid
{
    public partial class GridView
    {
        /// <summary>Sets a cell given its column's field name.</summary>
        public void SetRowCellValue(int rowHandle, string fieldName, object value)
        {
            var column = Columns.ColumnByFieldName(fieldName);
            if (column != null) SetRowCellValue(rowHandle, column, value);
        }
    }
}
