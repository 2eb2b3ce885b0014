/*
 * Returns the column's value in the current row through GetDB2XmlForReturn, yielding the
 * provider's own object for XML data rather than a converted .NET value.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2XmlForReturnRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2XmlForReturnRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2XmlForReturn(this.ColumnIndex);
        }
    }
}
