// Stand-in for the desktop host's grid: copying a fast table into a DataTable.
using System.Data;
using Quest.FastData;

namespace Quest.Toad.Grid
{
    public partial class ToadGridControl
    {
        public static DataTable ConvertToDataTable(FastTable table, SystemDatatypeConversion conversion)
        {
            return table == null ? new DataTable() : table.ToDataTable();
        }
    }
}
