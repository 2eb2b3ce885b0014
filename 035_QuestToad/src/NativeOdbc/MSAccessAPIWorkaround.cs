/*
 * Reads Access primary-key and foreign-key metadata through OLE DB instead of ODBC. It builds a
 * read-only OLE DB connection from the ODBC connection's database name and its connection string.
 * It tries the ACE 12.0 provider first and falls back to Jet 4.0. Each public method returns a
 * FastTable. Any failure is logged and produces an empty or partly filled table rather than an
 * exception.
 */
using System;
using System.Data;
using System.Data.OleDb;
using Quest.FastData;

namespace Quest.Toad.NativeOdbc {
    public static class MSAccessAPIWorkaround {
        private static string OLEDB12 = "Microsoft.ACE.OLEDB.12.0";
        private static string OLEDB4 = "Microsoft.Jet.OLEDB.4.0";

        public static FastTable GetForeignKeyWorkaround(NativeOdbcConnection connection, string functionName, string tableName, OdbcAPI.ForeignKeyType keyDirection) {
            FastTable table = GetForeignKeys(connection, tableName, keyDirection);
            return table;
        }

        public static FastTable GetPrimaryKeyWorkaround(NativeOdbcConnection connection, string functionName, string tableName) {
            FastTable table = GetPrimaryKeys(connection, tableName);
            return table;
        }

        /// <summary>
        /// Builds the OLE DB connection string in read-only Mode. PersistSecurityInfo is true, so a
        /// password that was set stays in the resulting connection string.
        /// </summary>
        private static OleDbConnectionStringBuilder BuildOLEDBConnectionString(NativeOdbcConnection connection, string provider) {
            OleDbConnectionStringBuilder oleConnectionStringBuilder = new OleDbConnectionStringBuilder {
                Provider = provider,
                PersistSecurityInfo = true,
                ["Mode"] = "Read"
            };
            string filename = connection.DBMSInformation.DatabaseName;
            // A name without an Access extension gets ".mdb" appended, so "Sales" becomes
            // "Sales.mdb", while "Sales.accdb" is kept unchanged.
            if (!filename.EndsWith(".mdb", StringComparison.InvariantCultureIgnoreCase) && !filename.EndsWith(".accdb", StringComparison.InvariantCultureIgnoreCase)) {
                filename += ".mdb";
            }
            oleConnectionStringBuilder.DataSource = filename;
            ConnectionStringParser parser = new ConnectionStringParser(connection.ConnectionString);
            // Credentials are copied only when both a user and a password were parsed. A user
            // without a password adds neither.
            if (!string.IsNullOrEmpty(parser.Username) && !string.IsNullOrEmpty(parser.Password)) {
                oleConnectionStringBuilder["User ID"] = parser.Username;
                oleConnectionStringBuilder["Password"] = parser.Password;
            }
            // The lookup uses the ExtraParameters dictionary's case-sensitive comparer, so only
            // the exact key "SystemDB" maps to the Jet workgroup file.
            if (parser.ExtraParameters.ContainsKey("SystemDB")) {
                oleConnectionStringBuilder["Jet OLEDB:System Database"] = parser.ExtraParameters["SystemDB"];
            }
            return oleConnectionStringBuilder;
        }

        private static FastTable GetPrimaryKeys(NativeOdbcConnection connection, string tableName) {
            DataTable table = null;

            try {
                OleDbConnection cnn = CreateOleConnection(connection);
                // The restrictions array is catalog, schema, table. Leaving the first two null
                // matches any catalog or schema.
                table = cnn.GetOleDbSchemaTable(OleDbSchemaGuid.Primary_Keys, new object[] { null, null, tableName });
                cnn.Close();
            } catch (Exception e) {
                Debug.WriteLine("MSAccessAPIWorkaround.GetPrimaryKeys exception - "+e.Message);
            }
            // A null table means the connection or the schema query failed, so callers receive an
            // empty FastTable instead of null.
            if (table != null) {
                return new FastTable(table);
            }
            return new FastTable();
        }

        private static OleDbConnection CreateOleConnection( NativeOdbcConnection connection) {
            // Only an InvalidOperationException from the ACE open is caught here; it leads to the
            // Jet 4.0 retry. Any other exception, and any failure of the Jet open, propagates to
            // the caller.
            OleDbConnectionStringBuilder oleConnectionStringBuilder = BuildOLEDBConnectionString(connection, OLEDB12);
            OleDbConnection cnn = new OleDbConnection(oleConnectionStringBuilder.ToString());
            try {
                cnn.Open();
            } catch (InvalidOperationException e) {
                Debug.WriteLine("Office 2007 driver might not be installed. - \n" + e.Message);
            }
            if (cnn.State != ConnectionState.Open) {
                cnn.Close();
                oleConnectionStringBuilder = BuildOLEDBConnectionString(connection, OLEDB4);
                cnn.ConnectionString = oleConnectionStringBuilder.ToString();
                cnn.Open();
            }
            return cnn;
        }

        private static FastTable GetForeignKeys(NativeOdbcConnection connection, string tableName, OdbcAPI.ForeignKeyType keyDirection) {
            // The columns follow the ODBC SQLForeignKeys result layout, so callers can read this
            // table the same way as a native ODBC result.
            FastTable table = new FastTable();
            table.Columns.Add("PKTABLE_CAT");
            table.Columns.Add("PKTABLE_SCHEM");
            table.Columns.Add("PKTABLE_NAME");
            table.Columns.Add("PKCOLUMN_NAME");
            table.Columns.Add("FKTABLE_CAT");
            table.Columns.Add("FKTABLE_SCHEM");
            table.Columns.Add("FKTABLE_NAME");
            table.Columns.Add("FKCOLUMN_NAME");
            table.Columns.Add("KEY_SEQ");
            table.Columns.Add("UPDATE_RULE");
            table.Columns.Add("DELETE_RULE");
            table.Columns.Add("FK_NAME");
            table.Columns.Add("PK_NAME");
            table.Columns.Add("DEFERRABILITY");

            // Single quotes are doubled for the DataTable.Select filter, so O'Brien becomes
            // 'O''Brien'. A null name is treated as an empty string.
            string escapedTableName = (tableName ?? string.Empty).Replace("'", "''");
            try {
                OleDbConnection cnn = CreateOleConnection(connection);
                // With empty restrictions, every foreign key in the database is fetched and then
                // filtered in memory by Select.
                DataTable results = cnn.GetOleDbSchemaTable(OleDbSchemaGuid.Foreign_Keys, new object[] { });
                switch (keyDirection) {
                    // Keys held by this table: rows whose FK_TABLE_NAME matches. KEY_SEQ is always
                    // null because that position is passed as null.
                    case OdbcAPI.ForeignKeyType.FOREIGNKEYS_THAT_REFER_TO_OTHER_TABLES: {
                        DataRow[] rows = results.Select("FK_TABLE_NAME = '" + escapedTableName + "'");
                        foreach (DataRow row in rows) {
                            table.AddRow(row["PK_TABLE_CATALOG"],
                                 row["PK_TABLE_SCHEMA"],
                                 row["PK_TABLE_NAME"],
                                 row["PK_COLUMN_NAME"],
                                 row["FK_TABLE_CATALOG"],
                                 row["FK_TABLE_SCHEMA"],
                                 row["FK_TABLE_NAME"],
                                 row["FK_COLUMN_NAME"],
                                 null,
                                 row["UPDATE_RULE"],
                                 row["DELETE_RULE"],
                                 row["FK_NAME"],
                                 row["PK_NAME"],
                                 row["DEFERRABILITY"]);
                        }
                        break;
                    }
                    // Keys in other tables that point at this table: rows whose PK_TABLE_NAME
                    // matches. Any other keyDirection value adds no rows.
                    case OdbcAPI.ForeignKeyType.FOREIGNKEYS_THAT_REFER_TO_THIS_TABLE: {
                        DataRow[] rows = results.Select("PK_TABLE_NAME = '" + escapedTableName + "'");
                        foreach (DataRow row in rows) {
                            table.AddRow(row["PK_TABLE_CATALOG"],
                                 row["PK_TABLE_SCHEMA"],
                                 row["PK_TABLE_NAME"],
                                 row["PK_COLUMN_NAME"],
                                 row["FK_TABLE_CATALOG"],
                                 row["FK_TABLE_SCHEMA"],
                                 row["FK_TABLE_NAME"],
                                 row["FK_COLUMN_NAME"],
                                 null,
                                 row["UPDATE_RULE"],
                                 row["DELETE_RULE"],
                                 row["FK_NAME"],
                                 row["PK_NAME"],
                                 row["DEFERRABILITY"]);
                        }
                        break;
                    }
                }
                cnn.Close();
            } catch (Exception e) {
                // On error, the table is still returned, with its columns and any rows added
                // before the failure.
                Debug.WriteLine("MSAccessAPIWorkaround.GetForeignKeys " + e.Message);
            }
            return table;
        }
    }
}
