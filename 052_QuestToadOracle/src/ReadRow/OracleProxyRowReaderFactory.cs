/*
 * Builds row readers for OracleProxyReader sources: it casts the reader with Convert, lets the
 * base factory build the column reader, then wraps it in an OracleProxyRowReader with this
 * factory's Category.
 */
using System.Data;
using Quest.FastData;
using Quest.FastData.RowRead;
using Quest.Toad.Oracle.Proxy;

namespace Quest.Toad.Oracle.ReadRow
{
    internal sealed class OracleProxyRowReaderFactory : CommonOracleRowReaderFactory<OracleProxyReader>
    {
        public override IRowReader CreateReader(IDataReader reader, IRowReadOptions options, IRowReaderColumnDefinition[] columns)
        {
            OracleProxyReader oracleProxyReader = Convert(reader);
            IRowReader rowReader = base.CreateReader(reader, options, columns);
            return new OracleProxyRowReader(rowReader, oracleProxyReader, Category);
        }
    }
}
