// Stand-in for DevExpress (not served): only the members the parts call.
using System.Collections.Generic;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
namespace DevExpress.XtraGrid.Views.Base
{
    public partial class ColumnView
    {
        // The row handling lives in GridView (the only view the stand-in draws); these hand on to it.
        public int GetDataSourceRowIndex(int rowHandle) { GridView g = this as GridView; return g != null ? g.GetDataSourceRowIndex(rowHandle) : rowHandle; }
        public int[] GetSelectedRows() { GridView g = this as GridView; return g != null ? g.GetSelectedRows() : new int[0]; }
        public List<GridColumn> GroupedColumns { get { GridView g = this as GridView; return g != null ? g.GroupedColumns : new List<GridColumn>(); } }
        public int TopRowIndex { get { GridView g = this as GridView; return g != null ? g.TopRowIndex : 0; } set { GridView g = this as GridView; if (g != null) g.TopRowIndex = value; } }
    }
}
