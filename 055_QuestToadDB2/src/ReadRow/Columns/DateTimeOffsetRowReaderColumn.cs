/*
 * Returns the column's value in the current row as a .NET DateTimeOffset via GetDateTimeOffset.
 * The factory picks this reader when a column's DataType is DateTimeOffset.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DateTimeOffsetRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DateTimeOffsetRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDateTimeOffset(this.ColumnIndex);
        }
    }
}
