// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;
using DevExpress.XtraGrid.Views.Grid;
using Quest.FastData;

namespace Quest.Toad.Grid
{
    public partial class ToadGridControl
    {
        /// <summary>The view the grid shows now.</summary>
        public GridView CurrentView => GridView;

        /// <summary>The row at a handle of a view, as a FastRow of the grid's data (null when there is none).</summary>
        public static FastRow GetFastRow(GridView view, int rowHandle)
        {
            DataRow row = view == null ? null : view.GetDataRow(rowHandle);
            if (row == null)
                return null;
            FastTable table = FastTable.FromDataTable(row.Table);
            int index = row.Table.Rows.IndexOf(row);
            return index < 0 ? null : table.Rows[index];
        }
    }
}
