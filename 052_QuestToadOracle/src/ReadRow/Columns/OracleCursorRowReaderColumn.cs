/*
 * Reads one column of the current Oracle row by its index through GetOracleCursor and returns
 * whatever that reader call yields, unchanged.
 */
using Devart.Data.Oracle;
using Quest.FastData.RowRead;

namespace Quest.Toad.Oracle.ReadRow.Columns
{
    internal sealed class OracleCursorRowReaderColumn : RowReaderColumnNullSensetive<OracleDataReader>
    {
        public OracleCursorRowReaderColumn(int columnIndex, string columnName, OracleDataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override object GetValue()
        {
            return Reader.GetOracleCursor(ColumnIndex);
        }
    }
}
