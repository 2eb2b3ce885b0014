/*
 * Reads an XMLTYPE column by ColumnName, not index, as OracleXml and returns its Value instead of
 * the OracleXml object itself.
 */
using Devart.Data.Oracle;
using Quest.FastData.RowRead;

namespace Quest.Toad.Oracle.ReadRow.Columns
{
    internal sealed class XmlStringOracleSpecificRowReaderColumn : RowReaderColumnNullSensetive<OracleDataReader>
    {
        public XmlStringOracleSpecificRowReaderColumn(int columnIndex, string columnName, OracleDataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override object GetValue()
        {
            return Reader.GetOracleXml(ColumnName).Value;
        }
    }
}
