/*
 * Reads the column with GetTime and wraps the result in a new DB2ToadTime for each row. The
 * factory picks this reader for columns whose server type name is TIME.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using Quest.Toad.DB2.Types;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2ToadTimeRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2ToadTimeRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return new DB2ToadTime(this.Reader.GetTime(this.ColumnIndex));
        }
    }
}
