/*
 * Reads one column of the current Oracle row by index through GetOracleTimeStamp and returns the
 * OracleTimeStamp struct, used for all three TIMESTAMP variants.
 */
using Devart.Data.Oracle;
using Quest.FastData.RowRead;

namespace Quest.Toad.Oracle.ReadRow.Columns
{
    internal sealed class OracleTimeStampRowReaderColumn : RowReaderColumnNullSensetive<OracleDataReader>
    {
        public OracleTimeStampRowReaderColumn(int columnIndex, string columnName, OracleDataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override object GetValue()
        {
            return Reader.GetOracleTimeStamp(ColumnIndex);
        }
    }
}
