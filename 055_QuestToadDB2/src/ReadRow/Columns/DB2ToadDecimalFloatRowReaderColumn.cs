/*
 * Reads the column as a provider DB2DecimalFloat and wraps it in a new DB2ToadDecimalFloat for
 * each row. The factory picks this reader for columns whose server type name is DECFLOAT.
 */
using IBM.Data.DB2;
using Quest.FastData;
using Quest.FastData.RowRead;
using Quest.Toad.DB2.Types;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2ToadDecimalFloatRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2ToadDecimalFloatRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return new DB2ToadDecimalFloat(this.Reader.GetDB2DecimalFloat(this.ColumnIndex));
        }
    }
}
