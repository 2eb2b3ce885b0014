/*
 * Returns the column's value in the current row as the provider's DB2Blob object via GetDB2Blob,
 * rather than copying the bytes into an array as BlobRowReaderColumn does.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2BlobRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public DB2BlobRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2Blob(this.ColumnIndex);
        }
    }
}
