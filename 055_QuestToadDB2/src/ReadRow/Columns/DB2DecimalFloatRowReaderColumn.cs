/*
 * Returns the column's value in the current row as the provider's DB2DecimalFloat structure via
 * GetDB2DecimalFloat, without the DB2ToadDecimalFloat wrapper that
 * DB2ToadDecimalFloatRowReaderColumn adds.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2DecimalFloatRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2DecimalFloatRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2DecimalFloat(this.ColumnIndex);
        }
    }
}
