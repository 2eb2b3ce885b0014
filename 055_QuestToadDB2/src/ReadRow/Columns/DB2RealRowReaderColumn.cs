/*
 * Returns the column's value in the current row as the provider's DB2Real structure via
 * GetDB2Real, keeping the provider type instead of converting to a .NET float.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2RealRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2RealRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2Real(this.ColumnIndex);
        }
    }
}
