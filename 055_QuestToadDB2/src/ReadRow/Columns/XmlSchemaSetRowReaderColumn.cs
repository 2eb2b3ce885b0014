/*
 * Returns the column's value in the current row through the reader's GetXmlSchemaSet call, keeping
 * whatever object type that call returns instead of converting it.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class XmlSchemaSetRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public XmlSchemaSetRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetXmlSchemaSet(this.ColumnIndex);
        }
    }
}
