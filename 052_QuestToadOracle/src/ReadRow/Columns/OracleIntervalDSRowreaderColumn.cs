/*
 * Reads one column of the current Oracle row by its index through GetOracleIntervalDS and returns
 * the Oracle interval struct, not a converted TimeSpan.
 */
using Devart.Data.Oracle;
using Quest.FastData.RowRead;

namespace Quest.Toad.Oracle.ReadRow.Columns
{
    internal sealed class OracleIntervalDSRowReaderColumn : RowReaderColumnNullSensetive<OracleDataReader>
    {
        public OracleIntervalDSRowReaderColumn(int columnIndex, string columnName, OracleDataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override object GetValue()
        {
            return Reader.GetOracleIntervalDS(ColumnIndex);
        }
    }
}
