/*
 * Returns the column's value in the current row as the plain .NET result of GetDate, with no
 * wrapper around it, unlike DB2ToadDateRowReaderColumn.
 */
using IBM.Data.DB2;
using System.Data.Common;
using Quest.FastData.RowRead;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DateRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DateRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDate(this.ColumnIndex);
        }
    }
}
