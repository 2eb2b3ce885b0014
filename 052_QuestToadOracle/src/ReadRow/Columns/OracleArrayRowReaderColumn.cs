/*
 * Reads one column of the current Oracle row by its index through GetOracleArray and returns
 * whatever that reader call yields, unchanged.
 */
using Devart.Data.Oracle;
using Quest.FastData.RowRead;

namespace Quest.Toad.Oracle.ReadRow.Columns
{
    internal sealed class OracleArrayRowReaderColumn : RowReaderColumnNullSensetive<OracleDataReader>
    {
        public OracleArrayRowReaderColumn(int columnIndex, string columnName, OracleDataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override object GetValue()
        {
            return Reader.GetOracleArray(ColumnIndex);
        }
    }
}
