/*
 * Returns the column's value in the current row as the provider's DB2TimeStamp structure via
 * GetDB2TimeStamp, without the DB2ToadTimeStamp wrapper that DB2ToadTimeStampRowReaderColumn adds.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2TimeStampRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2TimeStampRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2TimeStamp(this.ColumnIndex);
        }
    }
}
