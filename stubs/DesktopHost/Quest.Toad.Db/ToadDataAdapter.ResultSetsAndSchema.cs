// Stand-in for the desktop application host framework (not in the repository): only the members the plug-ins call.
using System;
using System.Collections.Generic;
using System.Data;
using Quest.FastData;

namespace Quest.Toad.Db
{
    public partial class ToadDataAdapter
    {
        /// <summary>The statement as the user wrote it (before the adapter rewrote it).</summary>
        public string OriginalSql { get; set; }
        /// <summary>Whether the rows go to a spool file rather than memory.</summary>
        public bool SpoolResults { get; set; }
        public bool SuppressObjectDoesNotExistError { get; set; }

        /// <summary>Reads every result set of the statement into its own FastTable (in the caller's thread).</summary>
        public List<FastTable> Fill()
        {
            var tables = new List<FastTable>();
            using (IDataReader reader = DbDataAdapter.SelectCommand.ExecuteReader())
            {
                do
                {
                    if (reader.FieldCount == 0) continue;
                    var table = new FastTable();
                    for (int i = 0; i < reader.FieldCount; i++)
                        table.Columns.Add(reader.GetName(i), reader.GetFieldType(i) ?? typeof(object));
                    while (reader.Read())
                    {
                        object[] values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        table.AddRowAccepted(values);
                    }
                    tables.Add(table);
                } while (reader.NextResult());
            }
            return tables;
        }

        /// <summary>The result's columns only (no rows).</summary>
        public FastTable FillSchemaSingle()
        {
            var table = new FastTable();
            using (IDataReader reader = DbDataAdapter.SelectCommand.ExecuteReader(CommandBehavior.SchemaOnly))
                for (int i = 0; i < reader.FieldCount; i++)
                    table.Columns.Add(reader.GetName(i), reader.GetFieldType(i) ?? typeof(object));
            return table;
        }
    }
}
