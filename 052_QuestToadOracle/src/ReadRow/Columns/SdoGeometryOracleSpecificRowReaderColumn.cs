/*
 * Turns a spatial column into text: it reads the column as an Oracle object, builds an SdoGeometry
 * from it and returns its ToString, or null when nothing was built.
 */
using Devart.Data.Oracle;
using Quest.FastData.RowRead;
using Quest.Toad.Oracle.Proxy;

namespace Quest.Toad.Oracle.ReadRow.Columns
{
    internal sealed class SdoGeometryOracleSpecificRowReaderColumn : RowReaderColumnNullSensetive<OracleDataReader>
    {
        public SdoGeometryOracleSpecificRowReaderColumn(int columnIndex, string columnName, OracleDataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }

        public override object GetValue()
        {
            SdoGeometry res = null;
            try
            {
                // Looks the column up by ColumnName rather than ColumnIndex; any exception here is
                // swallowed, leaving res null.
                res = SdoGeometry.ReadGeometryObject(Reader.GetOracleObject(ColumnName));
            }
            catch
            {                            
            }
            return res == null ? null : res.ToString();
        }
    }
}
