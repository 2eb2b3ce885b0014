/*
 * Returns the column's value in the current row as the provider's DB2String structure via
 * GetDB2String, keeping the provider type instead of converting to a .NET string.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2StringRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2StringRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2String(this.ColumnIndex);
        }
    }
}
