/*
 * Reads one column of the current Oracle row by its index through GetOracleNumber and returns the
 * OracleNumber struct boxed as an object.
 */
using Devart.Data.Oracle;
using Quest.FastData.RowRead;

namespace Quest.Toad.Oracle.ReadRow.Columns
{
    internal sealed class OracleNumberRowReaderColumn : RowReaderColumnNullSensetive<OracleDataReader>
    {
        public OracleNumberRowReaderColumn(int columnIndex, string columnName, OracleDataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override object GetValue()
        {
            return Reader.GetOracleNumber(ColumnIndex);
        }
    }
}
