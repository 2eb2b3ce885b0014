/*
 * Returns the column's value in the current row as the provider's DB2Xml object via GetDB2Xml,
 * keeping the provider type instead of converting it.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2XmlRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2XmlRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2Xml(this.ColumnIndex);
        }
    }
}
