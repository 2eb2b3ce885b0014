/*
 * Chooses how each column of an Oracle result is read and wraps the result in an error-reporting
 * row reader. Proxy sources are unwrapped first, and readers that turn out to be OracleProxyReader
 * are handed to an inner proxy factory instead. Column choice goes from the .NET data type to the
 * Oracle type name and then to fallbacks, so both factories must share one Category.
 */
using System;
using System.Data;
using Devart.Data.Oracle;
using Quest.FastData;
using Quest.FastData.RowRead;
using Quest.Toad.Db;
using static Quest.Toad.Notification.OutputEventArgs;
using Quest.Toad.Oracle.Proxy;
using Quest.Toad.Oracle.ReadRow.Columns;

namespace Quest.Toad.Oracle.ReadRow
{
    internal sealed class OracleRowReaderFactory : CommonOracleRowReaderFactory<OracleDataReader>
    {
        private readonly OracleProxyRowReaderFactory _proxyFactory;

        public OracleRowReaderFactory()
        {
            _proxyFactory = new OracleProxyRowReaderFactory();
        }

        public override OutputCategory Category
        {
            get
            {
                return base.Category;
            }
            // Setting the category on both factories keeps proxy-backed readers reporting under
            // the same category as direct Oracle readers.
            set
            {
                base.Category = value;
                _proxyFactory.Category = value;
            }
        }

        public override IRowReader CreateReader(IDataReader reader, IRowReadOptions options, IRowReaderColumnDefinition[] columns)
        {
            // A ProxyDataReader is only a wrapper; the inner DataReader is what gets converted and
            // read.
            var proxyReader = reader as ProxyDataReader;
            if (proxyReader != null)
            {
                reader = proxyReader.DataReader;
            }

            OracleDataReader oracleReader = Convert(reader);
            // Convert yields null when the source is not an OracleDataReader; only an
            // OracleProxyReader then goes to the proxy factory, any other reader continues with a
            // null oracleReader.
            if ((oracleReader == null) && (reader is OracleProxyReader))
            {
                return _proxyFactory.CreateReader(reader, options, columns);
            }
            IRowReader rowReader = base.CreateReader(oracleReader, options, columns);
            return new OracleRowReader(rowReader, oracleReader, Category);
        }

        protected override IRowReaderColumn GetRowReaderColumn(OracleDataReader reader, int columnIndex, IRowReaderColumnDefinition column)
        {
            Type type = column.DataType;
            // An OracleNumber data type wins before the type name is even looked up, so NUMBER
            // columns keep the OracleNumber struct.
            if (type == typeof(OracleNumber))
            {
                return new OracleNumberRowReaderColumn(columnIndex, column.ColumnName, reader);
            }
            string dataTypeName = reader.GetDataTypeName(columnIndex);
            // The type name switch runs before the TimeSpan and DateTimeOffset checks, so an
            // INTERVAL DAY TO SECOND column whose DataType is TimeSpan still gets the
            // OracleIntervalDS reader, not the TimeSpan one.
            switch (dataTypeName)
            {
                case "DATE":
                    return new DateOracleSpecificRowReaderColumn(columnIndex, column.ColumnName, reader);
                case "TIMESTAMP":
                case "TIMESTAMP WITH TIME ZONE":
                case "TIMESTAMP WITH LOCAL TIME ZONE":
                    return new OracleTimeStampRowReaderColumn(columnIndex, column.ColumnName, reader);
                case "INTERVAL YEAR TO MONTH":
                    return new OracleIntervalYMRowReaderColumn(columnIndex, column.ColumnName, reader);
                case "INTERVAL DAY TO SECOND":
                    return new OracleIntervalDSRowReaderColumn(columnIndex, column.ColumnName, reader);
                case "SYS.XMLTYPE":
                    return new XmlStringOracleSpecificRowReaderColumn(columnIndex, column.ColumnName, reader);
                case "MDSYS.SDO_GEOMETRY":
                    return new SdoGeometryOracleSpecificRowReaderColumn(columnIndex, column.ColumnName, reader);
            }
            // Reached only for type names not matched above; anything that is neither TimeSpan nor
            // DateTimeOffset falls to the general GetValue column.
            if (type == typeof(TimeSpan))
            {
                return new TimeSpanRowReaderColumn(columnIndex, column.ColumnName, reader);
            }
            if (type == typeof(DateTimeOffset))
            {
                return new DateTimeOffsetRowReaderColumn(columnIndex, column.ColumnName, reader);
            }
            return new OracleDefaultRowReaderColumn(columnIndex, column.ColumnName, reader);
        }
    }
}
