/*
 * Returns the column's value in the current row as a .NET TimeSpan via GetTimeSpan. The factory
 * picks this reader when a column's DataType is exactly TimeSpan.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class TimeSpanRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public TimeSpanRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }



        public override object GetValue()
        {
            return this.Reader.GetTimeSpan(this.ColumnIndex);
        }
    }
}
