/*
 * Returns the column's value in the current row as a string from GetString. The factory picks this
 * reader for columns whose server type name is CLOB.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class CBlobRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public CBlobRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }


        public override object GetValue()
        {
            return this.Reader.GetString(this.ColumnIndex);
        }
    }
}
