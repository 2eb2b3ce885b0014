/*
 * Reads the column as a provider DB2Decimal and wraps it in a new DB2ToadDecimal for each row. The
 * factory picks this reader for DECIMAL columns, ahead of the plain DecimalRowReaderColumn.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using Quest.Toad.DB2.Types;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2ToadDecimalRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2ToadDecimalRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return new DB2ToadDecimal(this.Reader.GetDB2Decimal(this.ColumnIndex));
        }
    }
}
