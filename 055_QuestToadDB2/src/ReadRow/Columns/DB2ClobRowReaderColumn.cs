/*
 * Returns the column's value in the current row as the provider's DB2Clob object via GetDB2Clob,
 * rather than as the plain string that CBlobRowReaderColumn returns.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2ClobRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2ClobRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2Clob(this.ColumnIndex);
        }
    }
}
