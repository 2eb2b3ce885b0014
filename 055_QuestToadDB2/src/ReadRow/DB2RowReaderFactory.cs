/*
 * Chooses, for each result column, the column reader that will pull its values from a
 * DB2DataReader. Matching runs in a fixed order. The server's type name comes first, and for DATE,
 * TIME, TIMESTAMP, DECIMAL and DECFLOAT it selects readers that wrap values in the Toad types. The
 * column definition's exact .NET DataType comes next, then the provider type namespace, and
 * finally the base factory's default. One shared instance is exposed through Value.
 */
using IBM.Data.DB2;
using Quest.FastData;
using Quest.FastData.RowRead;
using Quest.Toad.DB2.ReadRow.Columns;


namespace Quest.Toad.DB2.ReadRow
{
    internal sealed class DB2RowReaderFactory : RowReaderFactory<DB2DataReader>
    {
        /// <summary>
        /// This is the single instance callers use; the private constructor below stops other code
        /// from creating more.
        /// </summary>
        public static IRowReaderFactory Value = new DB2RowReaderFactory();

        private DB2RowReaderFactory()
        {
        }


        protected override IRowReaderColumn GetRowReaderColumn(DB2DataReader reader, int columnIndex, IRowReaderColumnDefinition column)
        {
            var type = column.DataType;

            // Type names must match exactly, including case, and this switch wins over the
            // DataType checks below. For example, a DECIMAL column whose DataType is decimal gets
            // DB2ToadDecimalRowReaderColumn, not DecimalRowReaderColumn.
            switch(reader.GetDataTypeName(columnIndex))
            {
                case "CLOB":
                    return new CBlobRowReaderColumn(columnIndex, column.ColumnName, reader);
                case "BLOB":
                    return new BlobRowReaderColumn(columnIndex, column.ColumnName, reader);
                case "ROWID":
                    return new DB2RowIdRowReaderColumn(columnIndex, column.ColumnName, reader);
                case "TIMESTAMP":
                    return new DB2ToadTimeStampRowReaderColumn(columnIndex, column.ColumnName, reader);
                case "TIMESTAMP WITH TIME ZONE":
                    return new DB2ToadTimeStampOffsetRowReaderColumn(columnIndex, column.ColumnName, reader);
                case "DATE":
                    return new DB2ToadDateRowReaderColumn(columnIndex, column.ColumnName, reader);
                case "TIME":
                    return new DB2ToadTimeRowReaderColumn(columnIndex, column.ColumnName, reader);
                case "DECIMAL":
                    return new DB2ToadDecimalRowReaderColumn(columnIndex, column.ColumnName, reader);
                case "DECFLOAT":
                    return new DB2ToadDecimalFloatRowReaderColumn(columnIndex, column.ColumnName, reader);
            }
            
            // Each check from here on compares the exact .NET type, so a nullable or other related
            // type does not match it.
            if(type == typeof(decimal))
            {
                return new DecimalRowReaderColumn(columnIndex, column.ColumnName, reader);
            }


            if(type == typeof(double))
            {
                return new DoubleRowReaderColumn(columnIndex, column.ColumnName, reader);
            }

            if(type == typeof(System.TimeSpan))
            {
                return new TimeSpanRowReaderColumn(columnIndex, column.ColumnName, reader);
            }

            if(type == typeof(System.DateTimeOffset))
            {
                return new DateTimeOffsetRowReaderColumn(columnIndex, column.ColumnName, reader);
            }

            // Columns whose .NET type lies in the IBM.Data.DB2Types namespace are read as provider
            // values through GetDB2Value.
            if(column.DataType.Namespace == "IBM.Data.DB2Types")
            {
                return new DB2DefaultRowReaderColumn(columnIndex, column.ColumnName, reader);
            }

            // Every other column falls through to whatever reader the base factory chooses.
            return base.GetRowReaderColumn(reader, columnIndex, column);
        }
    }
}
