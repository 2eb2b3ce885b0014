/*
 * Returns the column's value in the current row as the provider's DB2Int64 structure via
 * GetDB2Int64, keeping the provider type instead of converting to a .NET long.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2Int64RowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2Int64RowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2Int64(this.ColumnIndex);
        }
    }
}
