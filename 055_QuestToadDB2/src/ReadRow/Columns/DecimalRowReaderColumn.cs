/*
 * Returns the column's value in the current row as a .NET decimal via GetDecimal. The factory
 * picks this reader when a column's DataType is decimal and no type name matched first.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DecimalRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DecimalRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDecimal(this.ColumnIndex);
        }
    }
}
