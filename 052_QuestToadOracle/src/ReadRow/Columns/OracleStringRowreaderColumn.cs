/*
 * Reads one column of the current Oracle row by its index through GetOracleString and returns the
 * OracleString struct boxed as an object.
 */
using Devart.Data.Oracle;
using Quest.FastData.RowRead;

namespace Quest.Toad.Oracle.ReadRow.Columns
{
    internal sealed class OracleStringRowReaderColumn : RowReaderColumnNullSensetive<OracleDataReader>
    {
        public OracleStringRowReaderColumn(int columnIndex, string columnName, OracleDataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override object GetValue()
        {
            return Reader.GetOracleString(ColumnIndex);
        }
    }
}
