// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.FastData.RowRead
{
    /// <summary>Reads a data reader's rows as rows of a table with its columns.</summary>
    public partial class DataReaderRowReader
    {
        private readonly IDataReader reader;
        private FastTable schema;
        public DataReaderRowReader(IDataReader reader) { this.reader = reader; }

        /// <summary>The next row (null after the last one).</summary>
        public FastRow ReadLightRow()
        {
            if (!reader.Read()) return null;
            if (schema == null)
            {
                schema = new FastTable();
                for (int i = 0; i < reader.FieldCount; i++) schema.Columns.Add(reader.GetName(i), reader.GetFieldType(i) ?? typeof(object));
            }
            var values = new object[reader.FieldCount];
            reader.GetValues(values);
            for (int i = 0; i < values.Length; i++) if (values[i] is System.DBNull) values[i] = null;
            return new FastRow(schema, values);
        }
    }
}
