/*
 * Reads one column of the current Oracle row by index and returns the OracleDate struct itself,
 * not its Value as the DATE-specific column does.
 */
using Devart.Data.Oracle;
using Quest.FastData.RowRead;

namespace Quest.Toad.Oracle.ReadRow.Columns
{
    internal sealed class OracleDateRowReaderColumn : RowReaderColumnNullSensetive<OracleDataReader>
    {
        public OracleDateRowReaderColumn(int columnIndex, string columnName, OracleDataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override object GetValue()
        {
            return Reader.GetOracleDate(ColumnIndex);
        }
    }
}
