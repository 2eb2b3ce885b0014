/*
 * Returns the column's value in the current row as the provider's DB2XsrObjectId structure via
 * GetDB2XsrObjectId, keeping the provider type instead of converting to a .NET value.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2XsrObjectIdRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2XsrObjectIdRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2XsrObjectId(this.ColumnIndex);
        }
    }
}
