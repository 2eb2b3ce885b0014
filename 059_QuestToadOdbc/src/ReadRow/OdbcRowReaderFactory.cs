/*
 * Builds row readers for ODBC results. The base factory creates the reader, which is then wrapped
 * in OdbcRowReader with the connection options. Each column is wrapped so raw values are converted
 * to the DataType of its column definition. A Parse method on that type, when one exists, serves
 * as the fallback after plain conversion fails.
 */
using Quest.FastData;
using Quest.FastData.RowRead;
using Quest.Toad.Odbc.ReadRow.Columns;
using System;
using System.Data;
using System.Globalization;
using System.Reflection;

namespace Quest.Toad.Odbc.ReadRow
{
    internal sealed class OdbcRowReaderFactory : RowReaderFactory<IDataReader>
    {
        public OdbcRowReaderFactory(ConnectionManager.ConnectMediator connectOptions)
        {
            ConnectOptions = connectOptions;
        }

        public ConnectionManager.ConnectMediator ConnectOptions { get; private set; }

        public override IRowReader CreateReader(IDataReader reader, IRowReadOptions options, IRowReaderColumnDefinition[] columns)
        {
            var rowReader = base.CreateReader(reader, options, columns);
            return new OdbcRowReader(rowReader, ConnectOptions);
        }

        /// <summary>
        /// Overload choice: Parse(string, IFormatProvider) first, then Parse(string), then plain
        /// conversion. Example: for TimeSpan with raw text "01:30:00", ChangeType throws, so the
        /// fallback calls TimeSpan.Parse("01:30:00", InvariantCulture) and gets 1 hour 30 minutes.
        /// A type with neither Parse overload yields null when conversion fails.
        /// </summary>
        protected override IRowReaderColumn GetRowReaderColumn(IDataReader reader, int columnIndex, IRowReaderColumnDefinition column)
        {
            // Intermediate class uses raw data values and tries to convert it
            // to column's data type
            var intermediateColumn = base.GetRowReaderColumn(reader, columnIndex, column);
            var dataType = column.DataType;

            MethodInfo method;

            // First, try to use 'static object Parse(string value, IFormatProvider provider)'
            if ((method = dataType.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string), typeof(IFormatProvider) }, null)) != null)
            {
                // The lambda captures the variable method; this branch returns before method is
                // reassigned below, so the lambda keeps the two-argument overload.
                // InvariantCulture makes parsing independent of the machine's culture.
                return new ConvertibleWithParsingRowReaderColumn(intermediateColumn, dataType, value => method.Invoke(null, new object[] { value.ToString(), CultureInfo.InvariantCulture }));
            }

            // Second, try to use 'static object Parse(string value)'
            if ((method = dataType.GetMethod("Parse", BindingFlags.Public | BindingFlags.Static, null, new[] { typeof(string) }, null)) != null)
            {
                return new ConvertibleWithParsingRowReaderColumn(intermediateColumn, dataType, value => method.Invoke(null, new object[] { value.ToString() }));
            }

            return new ConvertibleRowReaderColumn(intermediateColumn, column.DataType);
        }
    }
}
