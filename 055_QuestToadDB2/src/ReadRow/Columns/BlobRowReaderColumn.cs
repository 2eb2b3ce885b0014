/*
 * Reads the column's whole binary value into a new byte array. It first asks the reader for the
 * length, then copies that many bytes starting at offset 0 into the array.
 */
using IBM.Data.DB2;
using System;
using System.Data.Common;
using Quest.FastData.RowRead;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class BlobRowReaderColumn : RowReaderColumnNullSensetive<DB2DataReader>
    {
        public BlobRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }


        public override object GetValue()
        {
            // With a null buffer, GetBytes returns the field's total length instead of copying
            // data.
            var length = this.Reader.GetBytes(this.ColumnIndex, 0, null, 0, 0);
            var buffer = new byte[length];
            // The copy call takes an int count, so the long length is narrowed here.
            var int32Length = Convert.ToInt32(length);
            this.Reader.GetBytes(this.ColumnIndex, 0, buffer, 0, int32Length);
            return buffer;
        }
    }
}
