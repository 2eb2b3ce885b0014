/*
 * Reads the column as a provider DB2TimeStampOffset and wraps it in a DB2ToadTimeStamp, the same
 * wrapper type used for plain timestamps. The factory picks this reader for TIMESTAMP WITH TIME
 * ZONE columns.
 */
using IBM.Data.DB2;
using Quest.FastData;
using Quest.FastData.RowRead;
using Quest.Toad.DB2.Types;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2ToadTimeStampOffsetRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2ToadTimeStampOffsetRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return new DB2ToadTimeStamp(this.Reader.GetDB2TimeStampOffset(this.ColumnIndex));
        }
    }
}
