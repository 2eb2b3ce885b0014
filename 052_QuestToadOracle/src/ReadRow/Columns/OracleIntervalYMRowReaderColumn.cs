/*
 * Reads one column of the current Oracle row by its index through GetOracleIntervalYM and returns
 * the Oracle interval struct boxed as an object.
 */
using Devart.Data.Oracle;
using Quest.FastData.RowRead;

namespace Quest.Toad.Oracle.ReadRow.Columns
{
    internal sealed class OracleIntervalYMRowReaderColumn : RowReaderColumnNullSensetive<OracleDataReader>
    {
        public OracleIntervalYMRowReaderColumn(int columnIndex, string columnName, OracleDataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override object GetValue()
        {
            return Reader.GetOracleIntervalYM(ColumnIndex);
        }
    }
}
