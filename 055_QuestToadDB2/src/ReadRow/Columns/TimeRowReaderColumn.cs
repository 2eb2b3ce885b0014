/*
 * Returns the column's value in the current row as the plain result of GetTime, with no wrapper
 * around it, unlike DB2ToadTimeRowReaderColumn.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class TimeRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public TimeRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetTime(this.ColumnIndex);
        }
    }
}
