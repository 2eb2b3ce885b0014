/*
 * Lists the tables of one ODBC schema as child TableTrl nodes. GenerateData asks the native ODBC
 * connection for its table catalogue, fetching user-only or user-and-system tables according to
 * the connection's IncludeSystemTables option. GetTrls turns each returned row into a TableTrl
 * after dropping system tables and hidden Excel ranges, then sorts the result by name. GetTrls
 * sets CatalogSupport before it calls the overridable GetTableTrl, which reads that field, so the
 * order matters. Each borrowed server connection is released in a finally block, and GenerateData
 * also rolls its connection back.
 */
using Quest.FastData;
using System;
using System.Collections.Generic;
using Quest.Toad.Odbc.Trl;
using Quest.Toad.Trl;
using Quest.Toad.Exceptions;
using Quest.Toad.Errors;
using System.Data;
using System.Data.Common;
using Quest.Toad.Db;
using Quest.Toad.Util;
using Quest.Toad.Odbc.Errors;
using Quest.Toad.Utilities;
using Quest.Toad.Excel;
using System.Linq;
using Quest.Toad.NativeOdbc;

namespace Quest.Toad.Odbc.Scheme.TableList
{
    /// <summary>
    /// Handle Odbc Tables
    /// </summary>
    public class TableListTrl : OdbcCachedTrl, ITrlHasColumnList, ITrlImages
    {
        /// <summary>
        /// Whether the connection supports catalogs
        /// </summary>
        protected bool CatalogSupport;

        /// <summary>
        /// Creates a new trl handling table lists 
        /// </summary>
        /// <param name="trl"></param>
        /// <param name="conn"></param>
        public TableListTrl(string trl, IConnection conn)
            : base(TrlStrings.CreateNewStringTrl(typeof(TableListTrl), trl), conn)
        {
        }

        /// <summary>
        /// Data for tables
        /// </summary>
        public override object Data
        {
            get
            {
                var data = base.Data;
                FastTable fastTable = data as FastTable;
                // Returns the base data as it is; GetTrls casts it to FastTable itself.
                return data;
            }
        }

        /// <summary>
        /// Returns a list of TableTrls. One TableTrl for each table in the schema.
        /// </summary>
        /// <returns>TrlCollection[TableTrl]</returns>
        public override TrlCollection GetTrls()
        {
            TrlCollection trlList = new TrlCollection();
            FastTable ftTable = Data as FastTable;

            // An empty result, or data that is not a FastTable, gives an empty collection and no
            // server connection is borrowed.
            if (ftTable != null && ftTable.Rows.Count > 0)
            {
                
                // A server connection is borrowed only to read catalog support, and it is released
                // before the row loop starts.
                NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Server);

                try
                {
                    // Stored in the field rather than a local because GetTableTrl, which
                    // subclasses may override, reads it for every row.
                    CatalogSupport = conn.HasCatalogSupport;
                }
                finally
                {
                    
                    Connection.Release(conn);
                }

                // Read once for the loop; when it is false, every row that SystemTableCheck flags
                // is skipped.
                bool includeSystemTables = ((OdbcConnectMediator)Connection.ConnectOptions).IncludeSystemTables;

                foreach (FastRow dataRow in ftTable.Rows)
                {
                    string schemaName = string.Empty;

                    string tableName = dataRow["TABLE_NAME"].ToString();
                    string tableType = dataRow["TABLE_TYPE"].ToString();
                    bool systemTable = SystemTableCheck(Connection, dataRow);

                    // For Excel connections, names listed in the mediator's HiddenRanges are
                    // dropped, even when system tables are included.
                    if (Connection.ConnectOptions is ExcelConnectMediator)
                    {
                        var hiddenRanges = ((ExcelConnectMediator)(Connection.ConnectOptions)).HiddenRanges;
                        if (hiddenRanges.Contains(tableName))
                        {
                            continue;
                        }
                    }

                    if ((includeSystemTables || !systemTable))
                    {
                        string Catalog = string.Empty;

                        // The schema is taken from the row only when the connection supports
                        // catalogs and TABLE_SCHEM is non-empty, and otherwise stays empty.
                        // GetTableTrl repeats the same test, and this copy is what
                        // AssignExtraColumn receives.
                        if (CatalogSupport && dataRow["TABLE_SCHEM"] != null && !string.IsNullOrEmpty(dataRow["TABLE_SCHEM"].ToString()))
                        {
                            schemaName = dataRow["TABLE_SCHEM"].ToString();
                        }

                        TableTrl tt = GetTableTrl(dataRow);
                        AssignExtraColumn(tt, schemaName);

                        tt.IsSystemTable = systemTable;

                        // Synonyms, matched without regard to case, are shown as linked tables;
                        // other types keep the TableTrl's existing TableType.
                        if (tableType.Equals("SYNONYM", StringComparison.InvariantCultureIgnoreCase))
                        {
                            tt.TableType = TableTrl.TableTrlType.LinkedTable;
                        }

                        trlList.Add(tt);
                    }
                }
                // Sorted by Name with string.CompareTo, which compares by the current culture, so
                // 'apple' sorts before 'Banana'.
                trlList.Sort((s1, s2) => s1.Name.CompareTo(s2.Name));
            }

            return trlList;
        }

        /// <summary>
        /// create a table trl
        /// </summary>
        /// <param name="dataRow"></param>
        /// <returns></returns>
        protected virtual TableTrl GetTableTrl(FastRow dataRow)
        {
            // Relies on GetTrls having set CatalogSupport first. Called before that, it sees false
            // and leaves the schema empty.
            bool includeSystemTables = ((OdbcConnectMediator)Connection.ConnectOptions).IncludeSystemTables;
            string schemaName = string.Empty;
            string tableName = dataRow["TABLE_NAME"].ToString();
            string tableType = dataRow["TABLE_TYPE"].ToString();
            string catalog = string.Empty;

            if (CatalogSupport && dataRow["TABLE_SCHEM"] != null && !string.IsNullOrEmpty(dataRow["TABLE_SCHEM"].ToString()))
            {
                schemaName = dataRow["TABLE_SCHEM"].ToString();
            }

            // The new TableTrl sits under this list's Location and is named by TABLE_NAME, with
            // the schema found above as its owner.
            TableTrl tt = new TableTrl(Location, tableName, schemaName, Connection);

            return tt;
        }

        private static bool SystemTableCheck(IConnection conn, IFastRow row)
        {
            // For Excel, single quotes are blanked and the name is trimmed before the '$' test, so
            // "'Sheet1$'" becomes "Sheet1$" and counts as a system table. Other databases use only
            // a case-sensitive TABLE_TYPE match on "SYSTEM TABLE".
            if (((OdbcToadConnection)conn).OdbcDBType.Equals("EXCEL", StringComparison.InvariantCultureIgnoreCase))
            {
                return row["TABLE_NAME"].ToString().Replace('\'', ' ').Trim().EndsWith("$") || row["TABLE_TYPE"].ToString().Equals("SYSTEM TABLE");
            }

            return row["TABLE_TYPE"].ToString().Equals("SYSTEM TABLE");
        }

        /// <summary>
        /// user discription of the trl
        /// </summary>
        public override string Description
        {
            get
            {
                return "List of Tables";
            }
        }

        /// <summary>
        /// name of the list
        /// </summary>
        public override string Name
        {
            get
            {
                NativeOdbcConnection conn = (NativeOdbcConnection)Connection.Db(ConnectionType.Server);

                string name; 
                try
                {
                    // This check comes first. Returning inside the try still runs the finally, so
                    // the connection is released on this path too.
                    if (conn.IsClouderaImpalaWithoutViewSupport)
                    {
                        // Custom folder name for Cloudera in-order to include Views in Table folder
                        // If user opens View or Table folder, then both Tables and Views will be listed.
                        return "Tables and Views";
                    }

                    // The driver's own term for tables becomes the display name; a null or empty
                    // term falls back to "Tables".
                    name = conn.DataSourceInformation.TableTerm;
                }
                finally
                {
                    
                    Connection.Release(conn);
                }

                if (!string.IsNullOrEmpty(name))
                {
                    return OdbcUtil.ToDisplayName(name, true);
                }

                return "Tables";
            }
        }

        /// <summary>
        /// the image index for the table image
        /// </summary>
        public int ImageIndex
        {
            get
            {
                return 111;
            }
        }

        /// <summary>
        /// the image index for the table image
        /// </summary>
        public int SelectedImageIndex
        {
            get
            {
                return ImageIndex;
            }
        }

        /// <summary>
        /// the image index for the table image
        /// </summary>
        public int StateImageIndex
        {
            get { return -1; }
        }

        /// <summary>
        /// query the ODBC connection for the table list
        /// </summary>
        protected override object GenerateData
        {
            get
            {
                // Only ODBC connections are queried. Any other connection gives null data, which
                // GetTrls treats as an empty list.
                if (Connection is OdbcToadConnection)
                {
                    NativeOdbc.NativeOdbcConnection conn =
                        (NativeOdbc.NativeOdbcConnection)Connection.Db(ConnectionType.Server);

                    try
                    {
                        // The schema comes from this list's own path.
                        string schemaName = Parser.Schema;

                        if (conn.IsJetEngineConnection) // System tables in Jet Engine are part of the system schema itself
                        {
                            schemaName = null;

                            // Jet-engine connections are queried with a null schema. Apart from
                            // that, the system-table option picks the table types exactly as in
                            // the general query below.
                            return (((OdbcConnectMediator)Connection.ConnectOptions).IncludeSystemTables ? conn.GetTables(schemaName, NativeOdbcConnection.TableTypes.UserAndSystemTables) : conn.GetTables(schemaName, NativeOdbcConnection.TableTypes.Tables));
                        }

                        return (((OdbcConnectMediator)Connection.ConnectOptions).IncludeSystemTables ? conn.GetTables(schemaName, NativeOdbc.NativeOdbcConnection.TableTypes.UserAndSystemTables) :
                                        conn.GetTables(schemaName, NativeOdbc.NativeOdbcConnection.TableTypes.Tables));
                     
                    }
                    catch (NativeOdbc.NativeOdbcException ex)
                    {
                        string exMsg = ex.Message;

                        if (exMsg.Contains("[NCR][ODBC Teradata Driver][Teradata Database] The user does not have any access to database"))
                        {
                            exMsg =
                                exMsg + "\nPlease change your default schema in connection properties.";
                        }
                        // Driver errors surface as a DatabaseException that carries the native
                        // exception.
                        throw new DatabaseException(Util.Global.GetString("ODBC Database Error"), Connection, ex);
                    }
                    finally
                    {
                        // Runs on success and on failure alike, rolling back and then releasing
                        // the borrowed connection.
                        Connection.RollbackConnection(conn);
                        Connection.Release(conn);
                    }
                }
                return null;
            }
        }

        /// <summary>
        /// TRL has a column list
        /// </summary>
        public bool HasColumnList
        {
            get { return true; }
        }

      
    }
}
