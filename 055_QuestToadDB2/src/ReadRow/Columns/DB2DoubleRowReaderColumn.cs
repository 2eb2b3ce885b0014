/*
 * Returns the column's value in the current row as the provider's DB2Double structure via
 * GetDB2Double, whereas DoubleRowReaderColumn reads a plain .NET double.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2DoubleRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2DoubleRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2Double(this.ColumnIndex);
        }
    }
}
