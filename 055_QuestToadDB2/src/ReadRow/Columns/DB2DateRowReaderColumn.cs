/*
 * Returns the column's value in the current row as the provider's DB2Date structure via
 * GetDB2Date, without wrapping it the way DB2ToadDateRowReaderColumn does.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2DateRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2DateRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2Date(this.ColumnIndex);
        }
    }
}
