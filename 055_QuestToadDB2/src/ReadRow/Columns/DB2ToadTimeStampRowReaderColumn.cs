/*
 * Reads the column as a provider DB2TimeStamp and wraps it in a new DB2ToadTimeStamp for each row.
 * The factory picks this reader for columns whose server type name is exactly TIMESTAMP.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using Quest.Toad.DB2.Types;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2ToadTimeStampRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2ToadTimeStampRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }


        public override object GetValue()
        {
            return new DB2ToadTimeStamp(this.Reader.GetDB2TimeStamp(this.ColumnIndex));
        }
    }
}
