/*
 * Reads one column of the current Oracle row by its index through GetOracleRef and returns
 * whatever that reader call yields, unchanged.
 */
using Devart.Data.Oracle;
using Quest.FastData.RowRead;

namespace Quest.Toad.Oracle.ReadRow.Columns
{
    internal sealed class OracleRefRowReaderColumn : RowReaderColumnNullSensetive<OracleDataReader>
    {
        public OracleRefRowReaderColumn(int columnIndex, string columnName, OracleDataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override object GetValue()
        {
            return Reader.GetOracleRef(ColumnIndex);
        }
    }
}
