/*
 * Returns the column's value in the current row as the provider's DB2Binary structure via
 * GetDB2Binary, keeping the provider type rather than converting it to a plain .NET value.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2BinaryRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2BinaryRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2Binary(this.ColumnIndex);
        }
    }
}
