/*
 * Returns the column's value in the current row as the provider's DB2Decimal structure via
 * GetDB2Decimal, without the DB2ToadDecimal wrapper that DB2ToadDecimalRowReaderColumn adds.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2DecimalRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2DecimalRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2Decimal(this.ColumnIndex);
        }
    }
}
