/*
 * Reads one column of the current Oracle row by its index through GetDateTimeOffset and returns
 * that value boxed as an object.
 */
using Devart.Data.Oracle;
using Quest.FastData.RowRead;

namespace Quest.Toad.Oracle.ReadRow.Columns
{
    internal sealed class DateTimeOffsetRowReaderColumn : RowReaderColumnNullSensetive<OracleDataReader>
    {
        public DateTimeOffsetRowReaderColumn(int columnIndex, string columnName, OracleDataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override object GetValue()
        {
            return Reader.GetDateTimeOffset(ColumnIndex);
        }
    }
}
