/*
 * Returns the column's value in the current row as the provider's DB2Real370 structure via
 * GetDB2Real370, keeping the provider type instead of converting to a .NET value.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2Real370RowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2Real370RowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2Real370(this.ColumnIndex);
        }
    }
}
