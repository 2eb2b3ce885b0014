/*
 * Reads one column of the current Oracle row by its index through GetTimeSpan and returns that
 * TimeSpan boxed as an object.
 */
using Devart.Data.Oracle;
using Quest.FastData.RowRead;

namespace Quest.Toad.Oracle.ReadRow.Columns
{
    internal sealed class TimeSpanRowReaderColumn : RowReaderColumnNullSensetive<OracleDataReader>
    {
        public TimeSpanRowReaderColumn(int columnIndex, string columnName, OracleDataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override object GetValue()
        {
            return Reader.GetTimeSpan(ColumnIndex);
        }
    }
}
