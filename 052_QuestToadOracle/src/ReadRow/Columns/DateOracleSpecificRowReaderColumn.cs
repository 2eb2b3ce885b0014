/*
 * Reads one column of the current Oracle row by index as an OracleDate and returns its Value, the
 * plain value rather than the OracleDate wrapper.
 */
using Devart.Data.Oracle;
using Quest.FastData.RowRead;

namespace Quest.Toad.Oracle.ReadRow.Columns
{
    internal sealed class DateOracleSpecificRowReaderColumn : RowReaderColumnNullSensetive<OracleDataReader>
    {
        public DateOracleSpecificRowReaderColumn(int columnIndex, string columnName, OracleDataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override object GetValue()
        {
            return Reader.GetOracleDate(ColumnIndex).Value;
        }
    }
}
