/*
 * Returns the column's value in the current row as the provider's DB2RowId structure via
 * GetDB2RowId. The factory picks this reader for columns whose server type name is ROWID.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2RowIdRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2RowIdRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2RowId(this.ColumnIndex);
        }
    }
}
