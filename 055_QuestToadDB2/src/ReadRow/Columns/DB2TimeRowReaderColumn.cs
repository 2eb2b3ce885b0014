/*
 * Returns the column's value in the current row as the provider's DB2Time structure via
 * GetDB2Time, without the DB2ToadTime wrapper that DB2ToadTimeRowReaderColumn adds.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2TimeRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2TimeRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2Time(this.ColumnIndex);
        }
    }
}
