/*
 * Reads one column through the reader's general GetValue by index; unlike the other columns here
 * it derives from RowReaderColumn directly and reports NullSensetive as false.
 */
using Devart.Data.Oracle;
using Quest.FastData.RowRead;

namespace Quest.Toad.Oracle.ReadRow.Columns
{
    internal sealed class OracleDefaultRowReaderColumn : RowReaderColumn<OracleDataReader>
    {
        public OracleDefaultRowReaderColumn(int columnIndex, string columnName, OracleDataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override bool NullSensetive
        {
            get { return false; }
        }

        public override object GetValue()
        {
            return Reader.GetValue(ColumnIndex);
        }
    }
}
