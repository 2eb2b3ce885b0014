/*
 * Returns the column's value in the current row as the provider's DB2Int16 structure via
 * GetDB2Int16, keeping the provider type instead of converting to a .NET short.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2Int16RowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2Int16RowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2Int16(this.ColumnIndex);
        }
    }
}
