// Stand-in for the DB2 .NET client IBM.Data.DB2 (not served): only the members the parts call; no server, so connecting fails.
using System;
using System.Data;
using System.Linq;
using System.Text;

namespace IBM.Data.DB2
{
    /// <summary>
    /// Copies a table's rows into a destination table on the connection, one INSERT per row with the
    /// values as parameters (the client's bulk interface is not here).
    /// </summary>
    public class DB2BulkCopy : IDisposable
    {
        private readonly DB2Connection connection;

        public DB2BulkCopy(DB2Connection connection, DB2BulkCopyOptions options)
        {
            this.connection = connection;
            Options = options;
        }

        public DB2BulkCopyOptions Options { get; private set; }
        public string DestinationTableName { get; set; }
        public DB2BulkCopyColumnMappingCollection ColumnMappings { get; set; } = new DB2BulkCopyColumnMappingCollection();
        public DB2ErrorCollection Errors { get; } = new DB2ErrorCollection();

        public void WriteToServer(DataTable table)
        {
            var mappings = ColumnMappings.Count > 0
                ? ColumnMappings.ToList()
                : table.Columns.Cast<DataColumn>().Select(c => new System.Collections.Generic.KeyValuePair<string, string>(c.ColumnName, c.ColumnName)).ToList();
            StringBuilder sql = new StringBuilder("INSERT INTO ").Append(DestinationTableName).Append(" (");
            sql.Append(string.Join(", ", mappings.Select(m => m.Value))).Append(") VALUES (");
            sql.Append(string.Join(", ", mappings.Select(m => "?"))).Append(")");
            foreach (DataRow row in table.Rows)
            {
                using (IDbCommand cmd = connection.CreateCommand())
                {
                    cmd.CommandText = sql.ToString();
                    foreach (var m in mappings)
                    {
                        IDbDataParameter p = cmd.CreateParameter();
                        p.Value = row[m.Key];
                        cmd.Parameters.Add(p);
                    }
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public void Close() { }

        public void Dispose() { Close(); }
    }
}
