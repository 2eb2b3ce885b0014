/*
 * Returns the column's value as whatever provider type GetDB2Value yields. The factory uses this
 * reader for columns whose .NET type lies in the IBM.Data.DB2Types namespace.
 */
using IBM.Data.DB2;
using Quest.FastData.RowRead;
using System.Data.Common;

namespace Quest.Toad.DB2.ReadRow.Columns
{
    internal sealed class DB2DefaultRowReaderColumn : RowReaderColumn<DB2DataReader>
    {
        public DB2DefaultRowReaderColumn(int columnIndex, string columnName, DB2DataReader reader)
            : base(columnIndex, columnName, reader)
        {
        }




        /// <summary>
        /// Returns false, unlike the other column readers, which derive from
        /// RowReaderColumnNullSensetive.
        /// </summary>
        public override bool NullSensetive
        {
            get
            {
                return false;
            }
        }




        public override object GetValue()
        {
            return this.Reader.GetDB2Value(this.ColumnIndex);
        }
    }
}
