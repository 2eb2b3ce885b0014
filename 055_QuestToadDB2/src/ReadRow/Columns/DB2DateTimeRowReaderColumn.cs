/*
 * Returns the column's value in the current row as the provider's DB2DateTime structure via
 * GetDB2DateTime, keeping the provider type instead of converting to a .NET value.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2DateTimeRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2DateTimeRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2DateTime(this.ColumnIndex);
        }
    }
}
