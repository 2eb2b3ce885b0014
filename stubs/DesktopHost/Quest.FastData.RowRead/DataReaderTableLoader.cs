// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System.Data;

namespace Quest.FastData.RowRead
{
    /// <summary>Loads a data reader's rows into a table, one row per call.</summary>
    public partial class DataReaderTableLoader
    {
        private readonly IDataReader reader;
        public DataReaderTableLoader(IDataReader reader) { this.reader = reader; Table = new FastTable(); }
        public FastTable Table { get; private set; }

        /// <summary>Loads the next row; false after the last one.</summary>
        public bool LoadRow()
        {
            if (!reader.Read()) return false;
            if (Table.Columns.Count == 0)
                for (int i = 0; i < reader.FieldCount; i++) Table.Columns.Add(reader.GetName(i), reader.GetFieldType(i) ?? typeof(object));
            var values = new object[reader.FieldCount];
            reader.GetValues(values);
            for (int i = 0; i < values.Length; i++) if (values[i] is System.DBNull) values[i] = null;
            Table.AddRowAccepted(values);
            return true;
        }
    }
}
