/*
 * Builds the CREATE TABLE script for one table and stores the formatted result in ddlScript.
 * Column rows come from the Columns background data. Primary and foreign keys are read over a
 * metadata ODBC connection that is released before the script is assembled. The keyword becomes
 * CREATE UNLOGGED TABLE when IsUnlogged finds that table type. For Netezza connections a
 * DISTRIBUTE clause is built from the columns' distribution sequence numbers. Columns must be
 * assigned before GetTableDDL runs, because GetColumns reads from it.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Quest.FastData;
using Quest.Toad.Db;
using Quest.Toad.Formatting;
using Quest.Toad.NativeOdbc;
using static Quest.Toad.NativeOdbc.OdbcAPI;
using Quest.Toad.Odbc;
using Quest.Toad.Postgres.Query;
using Quest.Toad.Postgres.Trl.Columns;
using Quest.Toad.Trl;
using Quest.Toad.Odbc.Scheme.ColumnList;
using Quest.Toad.Odbc.Scheme.ScriptTab;

namespace Quest.Toad.Postgres.Trl.Tables
{
    public class PgDDLScriptTrl : DDLScriptTrl
    {
        public PgDDLScriptTrl(string trl, IConnection conn)
            : base(trl, conn)
        {
        }

        /// <summary>
        /// Set by the owner of this TRL; GetColumns dereferences it without a null check.
        /// </summary>
        internal PgColumnTabBackgroundData Columns { get; set; }

        /// <summary>
        /// Ignores the passed connection and switches background processing off before reading
        /// Data. Returns null when Data is not a FastTable.
        /// </summary>
        protected override FastTable GetColumns(NativeOdbcConnection connection)
        {
            Columns.BackgroundProcessing = false;
            return Columns.Data as FastTable;
        }

        protected override void GetTableDDL()
        {
            StringBuilder script = new StringBuilder();
            // Evaluating IsUnlogged runs a TableInfoTrl query for this table.
            string createTable = (IsUnlogged) ? "CREATE UNLOGGED TABLE " : "CREATE TABLE ";
            script.Append(createTable);

            script.Append(TrlScheme.ObjectName(this));
            script.AppendLine("(");

            // The metadata connection is switched to the connection's last schema before the key
            // lookups.
            NativeOdbcConnection odbcConnection = (NativeOdbcConnection) Connection.Db(ConnectionType.Metadata);
            odbcConnection.ChangeDatabase(Connection.LastSchema);
            FastTable dataPrimaryKey;
            FastTable dataForeignKey;
            FastTable dataColumns;
            var distKeys = new SortedList<int, string>();
            try
            {
                // The owner falls back to the parser's schema when ownerObject is empty.
                // File-based databases get a null owner.
                string owner = ownerObject;
                if (string.IsNullOrEmpty(owner))
                {
                    owner = Parser.Schema;
                }
                if (((OdbcToadConnection)Connection).IsFileBasedDatabase) owner = null;
                dataPrimaryKey = odbcConnection.GetPrimaryKeys(owner, objectName);
                dataForeignKey = odbcConnection.GetForeignKeys(owner, objectName, ForeignKeyType.Exported);
                // The columns are loaded inside the try so that the connection is released even if
                // a lookup throws.
                dataColumns = GetColumns(odbcConnection);
            }
            finally
            {
                Connection.Release(odbcConnection);
            }

            // idx lets every column except the last end with a comma and newline. With 3 columns
            // the checks are 3>1 and 3>2, both true, then 3>3, which is false.
            var idx = 1;
            foreach (FastRow row in dataColumns.Rows)
            {
                script.Append("  ");

                script.Append(GetQuotedName(row["COLUMN_NAME"].ToString()));
                script.Append(" ");
                script.Append(ColumnTrl.ContructDatatype(row));

                script.Append(" ");
                // NOT NULL is written only when NULLABLE reads "0"; the space before it is
                // appended in every case.
                if (row["NULLABLE"].ToString().Equals("0"))
                {
                    script.Append("NOT NULL");
                }

                if (dataColumns.Rows.Count > idx++)
                    script.AppendLine(",");
                // Netezza distribution keys are collected in a list sorted by DISTSEQNO. A parse
                // failure or a duplicate number throws, is caught and logged, and that column is
                // skipped.
                if (odbcConnection.IsNetezza)
                {
                    try
                    {
                        if (row["DISTSEQNO"] != null)
                            distKeys.Add(int.Parse(row["DISTSEQNO"].ToString()),
                                GetQuotedName(row["COLUMN_NAME"].ToString()));
                    }
                    catch (Exception e)
                    {
                        Debug.WriteLine("Error while determining distribution keys: ");
                        Debug.WriteLine(e.Message);
                    }
                }
            }

            // The constraint header is written only on the first key row. A name is included when
            // present and the connection is not Informix, and AS400 also prefixes the schema. Two
            // rows a and b give "PRIMARY KEY (a, b)".
            if (dataPrimaryKey != null && dataPrimaryKey.Count > 0)
            {
                script.AppendLine(",");
                int indexcol = 1;
                foreach (FastRow row in dataPrimaryKey.Rows)
                {
                    if (indexcol == 1)
                    {
                        var pkName = row["PK_NAME"] == null ? string.Empty : row["PK_NAME"].ToString();
                        if (!string.IsNullOrEmpty(pkName) && !odbcConnection.IsInformix)
                        {
                            script.Append("  CONSTRAINT ");
                            if (odbcConnection.IsAS400)
                            {
                                script.Append(GetQuotedName(Parser.Schema) + ".");
                            }
                            script.Append(pkName + "  PRIMARY KEY (");
                        }
                        else
                        {
                            script.Append("  PRIMARY KEY (");
                        }
                    }
                    script.Append(GetQuotedName(row["COLUMN_NAME"].ToString()));
                    if (dataPrimaryKey.Rows.Count > indexcol++)
                        script.Append(", ");
                }
                script.Append(")");
            }

            if (dataForeignKey != null && dataForeignKey.Count > 0)
            {
                // Each group from GroupForeignKeyRows becomes one constraint. Its name and
                // referenced table are read from the group's first row.
                foreach (List<FastRow> fkGroup in GroupForeignKeyRows(dataForeignKey))
                {
                    FastRow row = fkGroup[0];
                    script.AppendLine(",");
                    var fkName = row["FK_NAME"] == null ? string.Empty : row["FK_NAME"].ToString();
                    if (!string.IsNullOrEmpty(fkName) && !odbcConnection.IsInformix)
                    {
                        script.Append("  CONSTRAINT ");
                        if (odbcConnection.IsAS400)
                        {
                            script.Append(GetQuotedName(Parser.Schema) + ".");
                        }
                        script.Append(fkName + "  FOREIGN KEY (");
                    }
                    else
                    {
                        script.Append("  FOREIGN KEY (");
                    }
                    AppendKeyColumns(script, fkGroup, "FKCOLUMN_NAME");
                    script.Append(") REFERENCES ");
                    // How the referenced table is qualified depends on NumSchemaArgs: 1 gives the
                    // name alone, 2 gives schema.name, and any other value gives
                    // catalog.schema.name.
                    switch (OdbcScheme.NumSchemaArgs((OdbcToadConnection)Connection, ""))
                    {
                        case 1:
                            script.Append(GetQuotedName(row["PKTABLE_NAME"].ToString()));
                            break;
                        case 2:
                            script.Append(GetQuotedName(row["PKTABLE_SCHEM"].ToString()));
                            script.Append(".");
                            script.Append(GetQuotedName(row["PKTABLE_NAME"].ToString()));
                            break;
                        default:
                            script.Append(GetQuotedName(row["PKTABLE_CAT"].ToString()));
                            script.Append(".");
                            script.Append(GetQuotedName(row["PKTABLE_SCHEM"].ToString()));
                            script.Append(".");
                            script.Append(GetQuotedName(row["PKTABLE_NAME"].ToString()));
                            break;
                    }
                    script.Append(" (");
                    AppendKeyColumns(script, fkGroup, "PKCOLUMN_NAME");
                    script.Append(")");
                }
            }

            script.AppendLine("");
            script.Append(")");


            if (odbcConnection.IsNetezza)
            {
                if (distKeys.Count > 0)
                {
                    script.AppendLine("");
                    script.Append("DISTRIBUTE on (");
                    // Reads the sorted list by key from 1 to Count, so the sequence numbers have
                    // to run contiguously from 1; keys 1 and 2 give "DISTRIBUTE on (x, y)".
                    for (int i = 1; i <= distKeys.Count; ++i)
                    {
                        if (i > 1) script.Append(", ");
                        script.Append(distKeys[i]);
                    }
                    script.Append(")");
                }
            }

            script.Append(";");
            // The raw script is formatted with the connection's parser before it is stored.
            ddlScript = SqlFormatter.FormatText(((Connection)Connection).Parser, script.ToString());
        }

        /// <summary>
        /// Clears the first two extra segments of this location and queries TableInfoTrl at that
        /// TRL plus "INFO". An empty result gives false. A null table or any other failure reaches
        /// the catch, which also returns false. The result is true only when "Table type" equals
        /// "unlogged", ignoring case.
        /// </summary>
        private bool IsUnlogged
        {
            get
            {
                try
                {
                    TrlParser parser = new TrlParser(this.Location);
                    parser.Extra[0] = string.Empty;
                    parser.Extra[1] = string.Empty;
                    TableInfoTrl trl = new TableInfoTrl(parser.Trl + "INFO", Connection);
                    FastTable table = trl.FastTable;

                    if (table != null && table.Rows.Count == 0)
                    {
                        return false;
                    }

                    var type =  table.Rows[0]["Table type"].ToString();

                    bool isUnlogged = !string.IsNullOrEmpty(type) &&
                                      type.Equals("unlogged", StringComparison.InvariantCultureIgnoreCase);

                    return isUnlogged;
                }
                catch
                {
                    return false;
                }
            }
        }
    }
}
