/*
 * Returns the column's value in the current row as a .NET double via GetDouble. The factory picks
 * this reader when a column's DataType is exactly double.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DoubleRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DoubleRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDouble(this.ColumnIndex);
        }
    }
}
