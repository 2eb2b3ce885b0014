/*
 * Wraps a native ODBC connection handle as an ADO.NET DbConnection and exposes catalog lookups as
 * FastTable results with standard ODBC column names. These lookups cover tables, schemas, owners,
 * table types, columns, indexes, keys, privileges, procedures and supported types. Most lookups
 * follow one path: confirm that state is Open, take the lock chosen by GetLockObject, optionally
 * sync the current schema, allocate a statement handle, and call an ODBC catalog function whose
 * argument layout depends on HasCatalogSupport and the Is* DBMS checks. The result columns are
 * then renamed by position. A ConnectionResetException closes the connection and raises
 * ConnectionLost, and a connection that is not Open prompts the user through TryReconnect; both
 * paths return null. Open, Close and ChangeDatabase manage the handle and the state field that the
 * lookups read, and a few DBMS-specific lookups run plain SQL through ExecuteSQL with literals
 * passed through EscapeLiteral.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Quest.FastData;
using Quest.Toad.Exceptions;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.Parser;
using Quest.Toad.Util;

using static Quest.Toad.NativeOdbc.OdbcAPI;
using System.Runtime.InteropServices;

namespace Quest.Toad.NativeOdbc
{
    /// <summary>
    /// Holds one ODBC connection handle plus six metadata readers built on it. State is tracked in
    /// the state field rather than asked from the driver, and only the constructor, Open,
    /// OpenOnTheFly and Close write it. ICloneable is implemented by Clone, which
    /// GetSupportedDataTypes uses to get a second connection.
    /// </summary>
    public class NativeOdbcConnection: DbConnection, ICloneable
    {
        /// <summary>
        /// Native handle shared by the info objects and every statement allocated here. Close
        /// releases it, and Open replaces it through CreateHandle when it is closed or invalid, so
        /// any reference taken before a Close points at the released handle.
        /// </summary>
        internal OdbcHandle connectionHandle;
        internal OdbcHandle ConnectionHandle
        {
            get
            {
                return connectionHandle;
            }
        }

        /// <summary>
        /// Readers for driver, DBMS and data source properties, all bound to connectionHandle. The
        /// Is* checks, HasCatalogSupport and HasOwner read names and flags from them. CreateHandle
        /// rebuilds all six together whenever the handle is replaced.
        /// </summary>
        internal OdbcDriverInformation driverInfo;
        internal OdbcDBMSInformation dbmsInfo;
        internal OdbcDataSourceInformation dsInfo;
        internal OdbcSupportedSQLInformation supportedSQLInfo;
        internal OdbcSQLLimitsInformation sqlLimitsInfo;

        internal OdbcScalarFunctionInformation scalarFunctionInfo;

        /// <summary>
        /// Passed to the driver manager by Open and OpenOnTheFly, copied by Clone, and used as the
        /// key of the static supportedDataTypes cache.
        /// </summary>
        protected string connectionString;
        /// <summary>
        /// Read only by OpenOnTheFly, which requires the parsed Driver entry to be non-empty.
        /// </summary>
        ConnectionStringParser parser;
        /// <summary>
        /// Reported by ConnectionTimeout whatever the connection string holds.
        /// </summary>
        const int connectionTimeout = 60;
        /// <summary>
        /// Starts as Closed in the constructor; Connecting is set at the start of Open and
        /// OpenOnTheFly, and Broken marks a failed disconnect in Close.
        /// </summary>
        ConnectionState state;
        /// <summary>
        /// Pattern read from the global settings once, when the instance is created. It is passed
        /// as the schema, table, column or type pattern in the catalog calls, so a later settings
        /// change affects only connections created afterwards.
        /// </summary>
        string wildCard = Global.Settings.NativeODBCWildCard;
        /// <summary>
        /// Set once a ChangeDatabase attempt throws a NativeOdbcException or DatabaseException.
        /// From then on ChangeDatabase, and with it CheckCurrentSchema, makes no further attempt on
        /// this instance.
        /// </summary>
        private bool schemaChangeUnsupported;
        /// <summary>
        /// When false, GetPrimaryKeys returns null at once, before the state check and without any
        /// driver call. Clone always passes true for the copy.
        /// </summary>
        internal bool _returnExtraResultSetInfo;
        /// <summary>
        /// Chooses between the shared per-operation locks and the single per-instance lock in
        /// GetLockObject.
        /// </summary>
        protected internal bool _isMultithreadingEnabled;
        /// <summary>
        /// Per-instance monitor used by every locked region when multithreading is disabled. All
        /// catalog calls, ExecuteSQL, Close and ChangeDatabase on one connection then run one at a
        /// time.
        /// </summary>
        private object lockObject = new object();

        private IParser _parser;

        public IParser Parser
        {
            get { return _parser;  }
            set { _parser = value; }
        }

        /// <summary>
        /// Allocates the native handle and info objects immediately but does not connect. The
        /// connection stays Closed until Open or OpenOnTheFly succeeds.
        /// </summary>
        public NativeOdbcConnection(string connectionString, bool returnExtraResultSetInfo, bool isMultithreadingEnabled)
        {
            this.parser = new ConnectionStringParser(connectionString);
            this.connectionString = connectionString;
            this.state = ConnectionState.Closed;
            CreateHandle();
            this._returnExtraResultSetInfo = returnExtraResultSetInfo;
            this._isMultithreadingEnabled = isMultithreadingEnabled;
        }

        /// <summary>
        /// Creates the connection handle and the info objects that read from it.
        /// </summary>
        private void CreateHandle()
        {
            // Each info object below captures this handle when it is built. They are recreated in
            // the same step so none keeps pointing at a previously released handle.
            this.connectionHandle = OdbcDriverManager.CreateConnectionHandle();
            this.driverInfo = new OdbcDriverInformation(connectionHandle);
            this.dbmsInfo = new OdbcDBMSInformation(connectionHandle);
            this.dsInfo = new OdbcDataSourceInformation(connectionHandle);
            this.supportedSQLInfo = new OdbcSupportedSQLInformation(connectionHandle);
            this.sqlLimitsInfo = new OdbcSQLLimitsInformation(connectionHandle);
            this.scalarFunctionInfo = new OdbcScalarFunctionInformation(connectionHandle);
        }

        /// <summary>
        /// Raised with true by ConnectionReset after the driver reports a reset, and with false
        /// when the user declines to reconnect in TryReconnect.
        /// </summary>
        public event ConnectionLostHandler ConnectionLost;

        public event NativeOdbcInfoMessageEventHandler InfoMessage;

        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe on another thread between the
        /// null check and the call cannot turn into a null invocation.
        /// </summary>
        internal void OnInfoMessage(string message)
        {
            var handler = InfoMessage;
            if (handler != null)
            {
                var args = new OdbcInfoMessageEventArgs(message);
                handler(this, args);
            }
        }

        /// <summary>
        /// Ignores collectionName and returns a placeholder table with one 'Not Supported' column
        /// and no rows. Metadata is only available through the FastTable methods of this class.
        /// </summary>
        public override DataTable GetSchema(string collectionName)
        {
            var dt = new DataTable("Not supported");
            dt.Columns.Add("Not Supported");
            return dt;
        }

        /// <summary>
        /// Picks the monitor for a locked region. With multithreading enabled, the caller's
        /// preferred object is used. The catalog methods pass a static per-operation lock, which
        /// serializes that operation across all instances while different operations run at once;
        /// ExecuteSQL, Close and ChangeDatabase pass the instance itself. With multithreading
        /// disabled, every region uses the one lockObject.
        /// </summary>
        private object GetLockObject(object preferredLockObject)
        {
            if (_isMultithreadingEnabled)
                return preferredLockObject;
            return lockObject;
        }

        /// <summary>
        /// Process-wide cache of SQLGetTypeInfo results keyed by the exact connection string. Two
        /// instances with identical strings share one table, while strings that differ only in
        /// spacing or case get separate entries. Entries are only added or replaced, never removed.
        /// </summary>
        private static Dictionary<string, FastTable> supportedDataTypes = new Dictionary<string, FastTable>();
        private static readonly object supportedDataTypeLock = new object();

        /// <summary>
        /// Returns the cached type table for this connection string, or builds it on a separate
        /// connection. A Clone is opened, SQLGetTypeInfo runs on a statement from that clone, the
        /// columns are renamed, and rows with an empty TYPE_NAME are dropped before caching. The
        /// clone is closed in the finally block whatever happens inside, and a failed call leaves
        /// the cache untouched, so the next call tries again.
        /// </summary>
        public FastTable GetSupportedDataTypes()
        {
            // Like the other lookups, a connection that is not Open skips everything and falls
            // through to the reconnect prompt at the end.
            if (ConnectionState.Open.Equals(state))
            {
                try
                {
                    lock (GetLockObject(supportedDataTypeLock))
                    {
                        // A cached null would count as a miss, though the code below stores only
                        // non-null tables.
                        if (supportedDataTypes.ContainsKey(connectionString))
                        {
                            var foundSupportedDataTypes = supportedDataTypes[connectionString];
                            if (foundSupportedDataTypes != null)
                                return foundSupportedDataTypes;
                        }

                        // The statement for type discovery comes from a second connection built by
                        // Clone and opened here, so this connection's own handle is not used for
                        // the call.
                        var con = (NativeOdbcConnection)this.Clone();
                        con.Open();
                        try
                        {
                            FastTable resultSet = null;
                            var stmt = OdbcDriverManager.CreateStatementHandle(con);
                            using (stmt)
                            {
                                try
                                {
                                    Debug.WriteLine("Calling SQLGetTypeInfo");
                                    // In the ODBC standard, 0 as the data type argument is
                                    // SQL_ALL_TYPES, which requests every type the driver reports.
                                    RETURNCODE ret = OdbcAPI.SQLGetTypeInfo(stmt, 0);
                                    OdbcDiagnostic.PrintDiagnosticInformation(stmt, ret);
                                    // Success and success-with-info both count. Any other return
                                    // code leaves resultSet null, and only the diagnostics printed
                                    // above record the reason.
                                    if ((short)ret == (short)RETURNCODE.SUCCESS || ret == RETURNCODE.SUCCESS_WITH_INFO)
                                    {
                                        resultSet = OdbcDriverManager.ObtainResultSet(con, stmt, "SupportedDataTypes");
                                    }
                                }
                                catch (NativeOdbcException ex)
                                {
                                    Debug.WriteLine("GetSupportedDataTypes() - exception:" + ex.Message);
                                }

                                if (resultSet != null && resultSet.Columns.Count > 0)
                                {
                                    Debug.WriteLine(string.Format("SQLGetTypeInfo returned {0} results.",
                                                                  resultSet.Rows.Count));
                                    // Renames columns by position to the SQLGetTypeInfo result
                                    // names, so later code can index by name whatever the driver
                                    // called them. This runs only when the driver returned at
                                    // least one column.
                                    OdbcUtils.AssignColumnName(resultSet, 0, "TYPE_NAME");
                                    OdbcUtils.AssignColumnName(resultSet, 1, "DATA_TYPE");
                                    OdbcUtils.AssignColumnName(resultSet, 2, "COLUMN_SIZE");
                                    OdbcUtils.AssignColumnName(resultSet, 3, "LITERAL_PREFIX");
                                    OdbcUtils.AssignColumnName(resultSet, 4, "LITERAL_SUFFIX");
                                    OdbcUtils.AssignColumnName(resultSet, 5, "CREATE_PARAMS");
                                    OdbcUtils.AssignColumnName(resultSet, 6, "NULLABLE");
                                    OdbcUtils.AssignColumnName(resultSet, 7, "CASE_SENSITIVE");
                                    OdbcUtils.AssignColumnName(resultSet, 8, "SEARCHABLE");
                                    OdbcUtils.AssignColumnName(resultSet, 9, "UNSIGNED_ATTRIBUTE");
                                    OdbcUtils.AssignColumnName(resultSet, 10, "FIXED_PREC_SCALE");
                                    OdbcUtils.AssignColumnName(resultSet, 11, "AUTO_UNIQUE_VALUE");
                                    OdbcUtils.AssignColumnName(resultSet, 12, "LOCAL_TYPE_NAME");
                                    OdbcUtils.AssignColumnName(resultSet, 13, "MINIMUM_SCALE");
                                    OdbcUtils.AssignColumnName(resultSet, 14, "MAXIMUM_SCALE");
                                    OdbcUtils.AssignColumnName(resultSet, 15, "SQL_DATA_TYPE");
                                    OdbcUtils.AssignColumnName(resultSet, 16, "SQL_DATETIME_SUB");
                                    OdbcUtils.AssignColumnName(resultSet, 17, "NUM_PREC_RADIX");
                                    OdbcUtils.AssignColumnName(resultSet, 18, "INTERVAL_PRECISION");
                                }

                                if (resultSet != null)
                                {
                                    // Rows whose TYPE_NAME text is empty are removed, and that
                                    // includes DBNull values, since DBNull.ToString returns an
                                    // empty string. The rows are first collected into a list so
                                    // the Rows collection is not changed while it is being
                                    // enumerated.
                                    var rowsToDelete = resultSet.Rows.Where(w => string.IsNullOrEmpty(w["TYPE_NAME"].ToString())).ToList();
                                    if(rowsToDelete != null && rowsToDelete.Count > 0)
                                    {
                                        rowsToDelete.ForEach(f => resultSet.Rows.Remove(f));
                                    }

                                    // Replaces any earlier entry for the same string, so a rebuilt
                                    // table overwrites the previous one.
                                    if(supportedDataTypes.ContainsKey(connectionString))
                                    {
                                        supportedDataTypes[connectionString] = resultSet;
                                    }
                                    else
                                    {
                                        supportedDataTypes.Add(connectionString, resultSet);
                                    }
                                }

                                // Returning from inside the using block disposes the statement
                                // first; the finally block then closes the clone.
                                return resultSet;
                            }
                        }
                        finally
                        {
                            con.Close();
                        }
                    }
                }
                catch (ConnectionResetException)
                {
                    // The driver reported the link as reset. ConnectionReset closes this
                    // connection and raises ConnectionLost, and the caller gets null rather than a
                    // partial table.
                    ConnectionReset();
                    return null;
                }
            }
            // Reached only when state is not Open. TryReconnect may show a dialog and reopen, but
            // this call still returns null, so the caller has to ask again after reconnecting.
            TryReconnect();
            return null;
        }

        private static readonly object tablesLock = new object();

        /// <summary>
        /// Gets the tables for a data source.
        /// This calls the ODBC SQLTables API.
        /// </summary>
        /// <param name="SchemaName"></param>
        /// <param name="type"></param>
        /// <returns></returns>
        public FastTable GetTables(string SchemaName, TableTypes type)
        {
            if (ConnectionState.Open.Equals(state))
            {
                try
                {
                    lock (GetLockObject(tablesLock))
                    {
                        // Compares Database with CurrentSchema and calls ChangeDatabase when they
                        // differ. With multithreading disabled, this re-enters the instance lock
                        // already held here, which C# monitors allow on the same thread.
                        CheckCurrentSchema(this.CurrentSchema);
                        FastTable resultSet = null;
                        // Read once so the argument layout below uses one answer;
                        // HasCatalogSupport re-reads the driver and DBMS names on every access.
                        var hasCatalogs = HasCatalogSupport;
                        var stmt = OdbcDriverManager.CreateStatementHandle(this);

                        // When IsClouderaImpalaWithoutViewSupport is true, every request is
                        // widened to tables plus views before the type string is chosen.
                        if (IsClouderaImpalaWithoutViewSupport)
                        {
                            type = TableTypes.TablesAndViews;
                        }

                        using (stmt)
                        {
                            string tableType;
                            // Builds the TableType argument as a comma-separated list of quoted
                            // names: Tables gives 'TABLE', and UserAndSystemTables gives 'TABLE',
                            // 'SYSTEM TABLE'. Synonyms is passed unquoted. ALL, or any value not
                            // listed, falls to GetTableTypes(true), which asks the driver for its
                            // own type list.
                            switch (type)
                            {
                                case TableTypes.SystemTables:
                                    tableType = "'SYSTEM TABLE'";
                                    break;
                                case TableTypes.UserAndSystemTables:
                                    tableType = "'TABLE', 'SYSTEM TABLE'";
                                    break;
                                case TableTypes.UserTablesAndSynonyms:
                                    tableType = "'TABLE', 'SYNONYM'";
                                    break;
                                case TableTypes.UserAndSystemTablesWithSynonyms:
                                    tableType = "'TABLE', 'SYSTEM TABLE', 'SYNONYM'";
                                    break;
                                case TableTypes.Tables:
                                    tableType = "'TABLE'";
                                    break;
                                case TableTypes.SystemViews:
                                    tableType = "'SYSTEM VIEW'";
                                    break;
                                case TableTypes.UserAndSystemViews:
                                    tableType = "'VIEW', 'MATERIALIZED VIEW', 'SYSTEM VIEW'";
                                    break;
                                case TableTypes.Views:
                                    tableType = "'VIEW','MATERIALIZED VIEW'";
                                    break;
                                case TableTypes.TablesAndViews:
                                    tableType = "'VIEW','MATERIALIZED VIEW','TABLE'";
                                    break;
                                case TableTypes.Synonyms:
                                    tableType = "SYNONYM";
                                    break;
                                default:
                                    tableType = GetTableTypes(true);
                                    break;
                            }

                            // Only Tables and Views have a named workaround to look up; every
                            // other type keeps an empty name here.
                            var workaroundName = string.Empty;
                            if (type == TableTypes.Tables)
                            {
                                workaroundName = "GetTables";
                            }
                            else if (type == TableTypes.Views)
                            {
                                workaroundName = "GetViews";
                            }

                            // A workaround result is returned as OdbcDriverWorkarounds produced
                            // it. The SQLTablesW call, the result cleaning and the column renaming
                            // all sit inside the null check below, so none of them run.
                            if (OdbcDriverWorkarounds.HasWorkaround(this, workaroundName))
                            {
                                resultSet = OdbcDriverWorkarounds.GetWorkaround(this, workaroundName);
                            }

                            if (resultSet == null)
                            {
                                // The localized '<None>' entry means no schema, so it becomes an
                                // empty string before reaching the driver; the match ignores case.
                                if (!string.IsNullOrEmpty(SchemaName) &&
                                    SchemaName.Equals(Global.GetString("<None>"), StringComparison.InvariantCultureIgnoreCase))
                                {
                                    SchemaName = string.Empty;
                                }

                                RETURNCODE ret;
                                // With catalogs, the caller's SchemaName is the catalog argument
                                // and wildCard is both the schema and table pattern. Jet
                                // connections pass null as the schema pattern instead.
                                if (hasCatalogs)
                                {
                                    string wildCardParameter = IsJetEngineConnection ? null : wildCard;
                                    // Recital reports a catalog, but scheme is expected and it behaves like some other DBs
                                    if (IsRecital || IsXactly)
                                    {
                                        // Strips the quotes but keeps the commas and spaces, so
                                        // 'TABLE', 'SYSTEM TABLE' becomes TABLE ,  SYSTEM TABLE
                                        // after Trim. For these two DBMSs the schema argument is
                                        // SchemaName rather than the wildcard.
                                        tableType = tableType.Replace('\'', ' ').Trim();
                                        wildCardParameter = SchemaName;
                                    }

                                    Debug.WriteLine(string.Format("Calling SQLTablesW in GetTables: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, TableType: {3}]", SchemaName ?? "null", wildCardParameter ?? "null", wildCard ?? "null", tableType));
                                    ret = OdbcAPI.SQLTablesW(stmt, SchemaName, OdbcAPI.SQL_NTS, wildCardParameter, OdbcAPI.SQL_NTS, wildCard, OdbcAPI.SQL_NTS, tableType, OdbcAPI.SQL_NTS);
                                }
                                else
                                {
                                    // Without catalogs, the catalog and table-name arguments are
                                    // null and SchemaName is the schema argument. The exceptions
                                    // are IsVisualFoxPro and IsSybaseADS, which send a null
                                    // schema.
                                    string wildCardParameter = IsVisualFoxPro || IsSybaseADS ? null : SchemaName;
                                    // For IsXactly, 'TABLE' becomes TABLE, and any list starting
                                    // with 'VIEW' collapses to VIEW alone. For example,
                                    // TablesAndViews is sent as just VIEW.
                                    if (IsXactly && tableType.Equals("'TABLE'"))
                                    {
                                        tableType = "TABLE";
                                    }
                                    else if (IsXactly && tableType.StartsWith("'VIEW'"))
                                    {
                                        tableType = "VIEW";
                                    }

                                    Debug.WriteLine(string.Format("Calling SQLTablesW in GetTables: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, TableType: {3}]", SchemaName ?? "null", wildCardParameter ?? "null", wildCard ?? "null", tableType ?? "null"));
                                    ret = OdbcAPI.SQLTablesW(stmt, null, OdbcAPI.SQL_NTS, wildCardParameter, OdbcAPI.SQL_NTS, null, OdbcAPI.SQL_NTS, tableType, OdbcAPI.SQL_NTS);
                                }
                                OdbcDiagnostic.PrintDiagnosticInformation(stmt, ret);
                                // Only success or success-with-info reads rows from the statement;
                                // otherwise resultSet stays null and is returned as such.
                                if ((short)ret == (short)RETURNCODE.SUCCESS || ret == RETURNCODE.SUCCESS_WITH_INFO)
                                {
                                    resultSet = OdbcDriverManager.ObtainResultSet(this, stmt, "Tables");
                                }

                                // Clear double quote of Oracle table name 
                                if (resultSet != null && DBMSInformation.DBMSName.IndexOf("Oracle", StringComparison.InvariantCultureIgnoreCase) >= 0)
                                {
                                    resultSet = OdbcDriverWorkarounds.CleanOracleResultSet(resultSet);
                                }

                                if (resultSet != null && resultSet.Columns.Count > 0)
                                {
                                    Debug.WriteLine(string.Format("SQLTablesW returned {0} results.", resultSet.Rows.Count));
                                    // Renames the five standard SQLTables result columns by
                                    // position so callers can read TABLE_NAME and TABLE_TYPE by
                                    // name.
                                    OdbcUtils.AssignColumnName(resultSet, 0, "TABLE_CAT");
                                    OdbcUtils.AssignColumnName(resultSet, 1, "TABLE_SCHEM");
                                    OdbcUtils.AssignColumnName(resultSet, 2, "TABLE_NAME");
                                    OdbcUtils.AssignColumnName(resultSet, 3, "TABLE_TYPE");
                                    OdbcUtils.AssignColumnName(resultSet, 4, "REMARKS");
                                }
                            }
                        }

                        // Null when the driver call failed and no workaround applied. A
                        // NativeOdbcException is not caught in this method and reaches the caller.
                        return resultSet;
                    }
                }
                catch (ConnectionResetException)
                {
                    ConnectionReset();
                    return null;
                }
            }
            TryReconnect();
            return null;
        }

        private static readonly object schemaListLock = new object();

        /// <summary>
        /// Gets the list of schemas for the currently connected data source.
        /// </summary>
        /// <returns></returns>
        public FastTable GetSchemaList()
        {
            if (ConnectionState.Open.Equals(state))
            {
                try
                {
                    lock (GetLockObject(schemaListLock))
                    {
                        Debug.WriteLine("GetSchemaList");
                        FastTable resultSet = null;

                        // A registered GetSchemaList workaround supplies the rows when present.
                        // Otherwise SQLTablesW is asked for catalogs or schemas, except on Jet
                        // connections, which skip the driver call and rely on the fallback name
                        // below.
                        if (OdbcDriverWorkarounds.HasWorkaround(this, "GetSchemaList"))
                        {
                            resultSet = OdbcDriverWorkarounds.GetWorkaround(this, "GetSchemaList");
                        }

                        var hasCatalogs = HasCatalogSupport;

                        if (resultSet == null && !IsJetEngineConnection)
                        {
                            var stmt = OdbcDriverManager.CreateStatementHandle(this);
                            using (stmt)
                            {
                                try
                                {
                                    RETURNCODE ret;
                                    // Catalog enumeration passes wildCard as the catalog, with
                                    // empty schema and table names of length 0 and no type. On
                                    // ERROR, the call is repeated on the same statement with a
                                    // null schema and wildCard as the table pattern.
                                    if (hasCatalogs)
                                    {
                                        Debug.WriteLine(string.Format("Calling SQLTablesW in GetSchemaList: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, TableType: {3}]", wildCard ?? "null", "", "", "null"));
                                        ret = OdbcAPI.SQLTablesW(stmt, wildCard, OdbcAPI.SQL_NTS, "", 0, "", 0, null, 0);
                                        if (ret.Equals(RETURNCODE.ERROR))
                                        {
                                            Debug.WriteLine(string.Format("Error Calling SQLTablesW in GetSchemaList, trying: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, TableType: {3}]", wildCard ?? "null", "null", wildCard ?? "null", ""));
                                            ret = OdbcAPI.SQLTablesW(stmt, wildCard, OdbcAPI.SQL_NTS, null, OdbcAPI.SQL_NTS, wildCard, OdbcAPI.SQL_NTS, "", OdbcAPI.SQL_NTS);
                                        }
                                    }
                                    else
                                    {
                                        Debug.WriteLine(string.Format("Calling SQLTablesW in GetSchemaList: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, TableType: {3}]", "", wildCard ?? "null", "", ""));
                                        // Schema enumeration sends an empty catalog, table and
                                        // type with wildCard as the schema. On ERROR it retries
                                        // with null catalog, table and type.
                                        ret = OdbcAPI.SQLTablesW(stmt, "", OdbcAPI.SQL_NTS, wildCard, OdbcAPI.SQL_NTS, "", OdbcAPI.SQL_NTS, "", OdbcAPI.SQL_NTS);
                                        
                                        if(IsVertica)
                                        {
                                            var dbmsVersion = new Version(DBMSInformation.DBMSVersion);
                                            var invalidVerticaVersion = new Version("4.1.0.999");
                                            if(dbmsVersion < invalidVerticaVersion)
                                            {
                                                ret = RETURNCODE.ERROR;
                                            }
                                        }

                                        if (ret.Equals(RETURNCODE.ERROR))
                                        {
                                            Debug.WriteLine(string.Format("Error Calling SQLTablesW in GetSchemaList, trying: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, TableType: {3}]", "null", wildCard ?? "null", "null", "null"));
                                            ret = OdbcAPI.SQLTablesW(stmt, null, OdbcAPI.SQL_NTS, wildCard, OdbcAPI.SQL_NTS, null, OdbcAPI.SQL_NTS, null, OdbcAPI.SQL_NTS);
                                        }
                                    }
                                    OdbcDiagnostic.PrintDiagnosticInformation(stmt, ret);
                                    if ((short)ret == (short)RETURNCODE.SUCCESS || ret == RETURNCODE.SUCCESS_WITH_INFO)
                                    {
                                        resultSet = OdbcDriverManager.ObtainResultSet(this, stmt, "SchemaList");
                                    }
                                }
                                catch (NativeOdbcException ex)
                                {
                                    Debug.WriteLine(" GetSchemaList() exception - " + ex.Message);
                                }
                            }
                        }

                        // Renames by position to the SQLTables names; the loop below reads
                        // TABLE_CAT or TABLE_SCHEM by these names.
                        if (resultSet != null && resultSet.Columns.Count > 0)
                        {
                            Debug.WriteLine(string.Format("SQLTablesW returned {0} results.", resultSet.Rows.Count));
                            OdbcUtils.AssignColumnName(resultSet, 0, "TABLE_CAT");
                            OdbcUtils.AssignColumnName(resultSet, 1, "TABLE_SCHEM");
                            OdbcUtils.AssignColumnName(resultSet, 2, "TABLE_NAME");
                            OdbcUtils.AssignColumnName(resultSet, 3, "TABLE_TYPE");
                            OdbcUtils.AssignColumnName(resultSet, 4, "REMARKS");
                        }

                        // Collects distinct names in first-seen order: TABLE_CAT with catalogs,
                        // TABLE_SCHEM without. Rows with catalog values a, a, b yield a and b.
                        IList<string> schemaNames = new List<string>();
                        if (resultSet != null && resultSet.Rows.Count > 0)
                        {
                            foreach (FastRow row in resultSet.Rows)
                            {
                                if (hasCatalogs)
                                {
                                    var catalog = row["TABLE_CAT"];
                                    if (catalog != null && !schemaNames.Contains(catalog.ToString())) schemaNames.Add(catalog.ToString());

                                }
                                else
                                {
                                    var schema = row["TABLE_SCHEM"];
                                    if (schema != null && !schemaNames.Contains(schema.ToString())) schemaNames.Add(schema.ToString());
                                }
                            }
                        }

                        // When nothing was found, one fallback name is added: Database when
                        // non-empty, otherwise CurrentSchema, even if that is an empty string.
                        if (schemaNames.Count == 0)
                        {
                            if (!string.IsNullOrEmpty(Database))
                            {
                                schemaNames.Add(Database);
                            }
                            else
                            {
                                schemaNames.Add(CurrentSchema);
                            }
                        }

                        var schemaList = new FastTable();
                        schemaList.Columns.Add("NAME");
                        foreach (var name in schemaNames)
                        {
                            // For IsPostgreSQL, which also covers IsRedShift, names beginning with
                            // pg_ are dropped: pg_catalog is removed while public stays. A lone
                            // fallback name with that prefix would leave the list empty.
                            if (!(this.IsPostgreSQL && name.StartsWith("pg_")))
                                schemaList.AddRowAccepted(new[] { name });
                        }
                        // Returns a one-column table named NAME, not the raw driver result.
                        return schemaList;
                    }
                }
                catch (ConnectionResetException)
                {
                    ConnectionReset();
                    return null;
                }
            }
            TryReconnect();
            return null;
        }

        private static readonly object ownerListLock = new object();

        /// <summary>
        /// Gets a list of owners.
        /// This calls the ODBC SQLTablesAPI.
        /// </summary>
        /// <param name="SchemaName"></param>
        /// <returns></returns>
        public FastTable GetOwnerList(string SchemaName)
        {
            if (ConnectionState.Open.Equals(state))
            {
                try
                {
                    lock (GetLockObject(ownerListLock))
                    {
                        FastTable resultSet = null;
                        var stmt = OdbcDriverManager.CreateStatementHandle(this);
                        using (stmt)
                        {
                            try
                            {
                                // The caller's SchemaName is always the catalog argument and
                                // wildCard the schema pattern, whatever HasCatalogSupport says. On
                                // ERROR the call is repeated with a zero schema length and empty
                                // table and type strings of length 0.
                                Debug.WriteLine(string.Format("Calling SQLTablesW in GetOwnerList: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, TableType: {3}]", SchemaName ?? "null", wildCard ?? "null", "null", "null"));
                                RETURNCODE ret = OdbcAPI.SQLTablesW(stmt, SchemaName, OdbcAPI.SQL_NTS, wildCard, OdbcAPI.SQL_NTS, null, OdbcAPI.SQL_NTS, null, OdbcAPI.SQL_NTS);
                                if (ret.Equals(RETURNCODE.ERROR))
                                {
                                    Debug.WriteLine(string.Format("Error Calling SQLTablesW in GetOwnerList, trying: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, TableType: {3}]", SchemaName ?? "null", wildCard ?? "null", "", ""));
                                    ret = OdbcAPI.SQLTablesW(stmt, SchemaName, OdbcAPI.SQL_NTS, wildCard, 0, "", 0, "", 0);
                                }
                                OdbcDiagnostic.PrintDiagnosticInformation(stmt, ret);
                                if ((short)ret == (short)RETURNCODE.SUCCESS || ret == RETURNCODE.SUCCESS_WITH_INFO)
                                {
                                    resultSet = OdbcDriverManager.ObtainResultSet(this, stmt, "OwnerList");
                                }
                            }
                            catch (NativeOdbcException ex)
                            {
                                Debug.WriteLine("GetOwnerList exception - " + ex.Message);
                            }
                        }
                        if (resultSet != null && resultSet.Columns.Count > 0)
                        {
                            Debug.WriteLine(string.Format("SQLTablesW returned {0} results.", resultSet.Rows.Count));
                            OdbcUtils.AssignColumnName(resultSet, 0, "TABLE_CAT");
                            OdbcUtils.AssignColumnName(resultSet, 1, "TABLE_SCHEM");
                            OdbcUtils.AssignColumnName(resultSet, 2, "TABLE_NAME");
                            OdbcUtils.AssignColumnName(resultSet, 3, "TABLE_TYPE");
                            OdbcUtils.AssignColumnName(resultSet, 4, "REMARKS");
                        }

                        // Distinct TABLE_SCHEM values in first-seen order. Unlike GetSchemaList,
                        // there is no fallback name, so a failed or empty call returns a NAME
                        // table with no rows.
                        IList<string> ownerNames = new List<string>();
                        if (resultSet != null && resultSet.Rows.Count > 0)
                        {
                            foreach (FastRow row in resultSet.Rows)
                            {
                                var schema = row["TABLE_SCHEM"];
                                if (schema != null && !ownerNames.Contains(schema.ToString())) ownerNames.Add(schema.ToString());
                            }
                        }

                        var ownerList = new FastTable();
                        ownerList.Columns.Add("NAME");
                        foreach (var name in ownerNames)
                        {
                            ownerList.AddRowAccepted(new[] { name });
                        }

                        return ownerList;
                    }
                }
                catch (ConnectionResetException)
                {
                    ConnectionReset();
                    return null;
                }
            }
            TryReconnect();
            return null;
        }

        private static readonly object tableTypesLock = new object();
        /// <summary>
        /// Gets a comma delimited list of table types for the currently connected data source.
        /// </summary>
        /// <param name="quoteName">Specifies whether or not the table types should be quoted</param>
        /// <returns>A string containing the comma delimited table types</returns>
        public string GetTableTypes(bool quoteName)
        {
            if (ConnectionState.Open.Equals(state))
            {
                try
                {
                    lock (GetLockObject(tableTypesLock))
                    {
                        CheckCurrentSchema(this.CurrentSchema);
                        FastTable resultSet = null;
                        var stmt = OdbcDriverManager.CreateStatementHandle(this);
                        using (stmt)
                        {
                            try
                            {
                                Debug.WriteLine(string.Format("Calling SQLTablesW in GetTableTypes: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, TableType: {3}]", "", "", "", wildCard ?? "null"));
                                // In ODBC, empty catalog, schema and table names combined with the
                                // all-table-types pattern request the list of table types. Here
                                // the type pattern is wildCard, and each result row carries one
                                // type in TABLE_TYPE.
                                RETURNCODE ret = OdbcAPI.SQLTablesW(stmt, "", OdbcAPI.SQL_NTS, "", OdbcAPI.SQL_NTS, "", OdbcAPI.SQL_NTS, wildCard, OdbcAPI.SQL_NTS);
                                OdbcDiagnostic.PrintDiagnosticInformation(stmt, ret);
                                if ((short)ret == (short)RETURNCODE.SUCCESS || ret == RETURNCODE.SUCCESS_WITH_INFO)
                                {
                                    resultSet = OdbcDriverManager.ObtainResultSet(this, stmt, "TableTypes");
                                }
                            }
                            catch (NativeOdbcException ex)
                            {
                                Debug.WriteLine("Failure getting type type list in GetTableTypes:");
                                Debug.WriteLine("GetTableTypes exception - " + ex.Message);
                            }
                        }
                        if (resultSet != null && resultSet.Columns.Count > 0)
                        {
                            Debug.WriteLine(string.Format("SQLTablesW returned {0} results.", resultSet.Rows.Count));
                            OdbcUtils.AssignColumnName(resultSet, 0, "TABLE_CAT");
                            OdbcUtils.AssignColumnName(resultSet, 1, "TABLE_SCHEM");
                            OdbcUtils.AssignColumnName(resultSet, 2, "TABLE_NAME");
                            OdbcUtils.AssignColumnName(resultSet, 3, "TABLE_TYPE");
                            OdbcUtils.AssignColumnName(resultSet, 4, "REMARKS");
                        }

                        // Joins TABLE_TYPE values with commas and no spaces. Rows TABLE and VIEW
                        // give 'TABLE','VIEW' with quoteName and TABLE,VIEW without. No rows give
                        // an empty string, which GetTables then uses as its type argument for ALL.
                        var tableTypes = new StringBuilder();
                        if (resultSet != null && resultSet.Rows.Count > 0)
                        {
                            // Starting at 1 means the comma is written before every item except
                            // the first.
                            int i = 1;
                            foreach (FastRow row in resultSet.Rows)
                            {
                                if (i++ > 1)
                                {
                                    tableTypes.Append(",");
                                }
                                if (quoteName)
                                {
                                    tableTypes.Append("'" + row["TABLE_TYPE"]?.ToString() + "'");
                                }
                                else
                                {
                                    tableTypes.Append(row["TABLE_TYPE"].ToString());
                                }
                            }
                        }

                        return tableTypes.ToString();
                    }
                }
                catch (ConnectionResetException)
                {
                    ConnectionReset();
                    return null;
                }
            }
            TryReconnect();
            return null;
        }

        private static readonly object primaryKeyLock = new object();
        /// <summary>
        /// Gets the columns for the specified table.
        /// This calls the ODBC SQLColumns API.
        /// </summary>
        /// <param name="CatalogName"></param>
        /// <param name="SchemaName"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public FastTable GetColumns(string CatalogName, string SchemaName, string TableName)
        {
            if (ConnectionState.Open.Equals(state))
            {
                // Unlike the other lookups, the lock is taken outside the try, and the try also
                // catches AccessViolationException, which closes the connection through
                // ConnectionReset and returns null.
                lock (GetLockObject(primaryKeyLock))
                {
                    try
                    {
                        // Syncs Database with CurrentSchema before reading columns, as GetTables
                        // does.
                        CheckCurrentSchema(this.CurrentSchema);
                        var stmt = OdbcDriverManager.CreateStatementHandle(this);
                        var hasCatalogs = HasCatalogSupport;
                        FastTable resultSet = null;
                        using (stmt)
                        {
                            try
                            {
                                // With catalogs and no catalog given, the caller's schema is
                                // treated as the catalog. For example, ('', 'sales', 'orders')
                                // becomes catalog sales, schema null, table orders.
                                if (hasCatalogs && string.IsNullOrEmpty(CatalogName))
                                {
                                    CatalogName = SchemaName;
                                    SchemaName = null;
                                }

                                // IsVisualFoxPro never receives a schema argument.
                                if (IsVisualFoxPro)
                                {
                                    SchemaName = null;
                                }
                                
                                // For IsRecital, the schema argument takes the catalog value.
                                // Since this runs after the swap above, both arguments then carry
                                // the same name.
                                if(IsRecital)
                                {
                                    SchemaName = CatalogName;
                                }

                                // The localized '<None>' entry stands for no catalog and is sent
                                // as an empty string.
                                if (CatalogName != null &&
                                    CatalogName.Equals(Global.GetString("<None>"),
                                    StringComparison.InvariantCultureIgnoreCase))
                                {
                                    CatalogName = string.Empty;
                                }

                                RETURNCODE ret;
                                // A catalog is sent only with catalog support; without it null is
                                // passed, even if CatalogName holds a value.
                                if (hasCatalogs)
                                {
                                    Debug.WriteLine(string.Format("Calling SQLColumnsW in GetColumns: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, ColumnName: {3}]", CatalogName ?? "null", SchemaName ?? "null", TableName ?? "null", wildCard ?? "null"));
                                    ret = OdbcAPI.SQLColumnsW(stmt, CatalogName, OdbcAPI.SQL_NTS, SchemaName, OdbcAPI.SQL_NTS, TableName, OdbcAPI.SQL_NTS, wildCard, OdbcAPI.SQL_NTS);
                                }
                                else
                                {
                                    Debug.WriteLine(string.Format("Calling SQLColumnsW in GetColumns: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, ColumnName: {3}]", "null", SchemaName ?? "null", TableName ?? "null", wildCard ?? "null"));
                                    ret = OdbcAPI.SQLColumnsW(stmt, null, OdbcAPI.SQL_NTS, SchemaName, OdbcAPI.SQL_NTS, TableName, OdbcAPI.SQL_NTS, wildCard, OdbcAPI.SQL_NTS);
                                }
                                OdbcDiagnostic.PrintDiagnosticInformation(stmt, ret);
                                if ((short)ret == (short)RETURNCODE.SUCCESS || ret == RETURNCODE.SUCCESS_WITH_INFO)
                                {
                                    resultSet = OdbcDriverManager.ObtainResultSet(this, stmt, "Columns");
                                }

                                if (resultSet != null && resultSet.Columns.Count > 0)
                                {
                                    Debug.WriteLine(string.Format("SQLColumnsW returned {0} results.", resultSet.Rows.Count));
                                    // Renames the eighteen standard SQLColumns result columns by
                                    // position before the hook below runs.
                                    OdbcUtils.AssignColumnName(resultSet, 0, "TABLE_CAT");
                                    OdbcUtils.AssignColumnName(resultSet, 1, "TABLE_SCHEM");
                                    OdbcUtils.AssignColumnName(resultSet, 2, "TABLE_NAME");
                                    OdbcUtils.AssignColumnName(resultSet, 3, "COLUMN_NAME");
                                    OdbcUtils.AssignColumnName(resultSet, 4, "DATA_TYPE");
                                    OdbcUtils.AssignColumnName(resultSet, 5, "TYPE_NAME");
                                    OdbcUtils.AssignColumnName(resultSet, 6, "COLUMN_SIZE");
                                    OdbcUtils.AssignColumnName(resultSet, 7, "BUFFER_LENGTH");
                                    OdbcUtils.AssignColumnName(resultSet, 8, "DECIMAL_DIGITS");
                                    OdbcUtils.AssignColumnName(resultSet, 9, "NUM_PREC_RADIX");
                                    OdbcUtils.AssignColumnName(resultSet, 10, "NULLABLE");
                                    OdbcUtils.AssignColumnName(resultSet, 11, "REMARKS");
                                    OdbcUtils.AssignColumnName(resultSet, 12, "COLUMN_DEF");
                                    OdbcUtils.AssignColumnName(resultSet, 13, "SQL_DATA_TYPE");
                                    OdbcUtils.AssignColumnName(resultSet, 14, "SQL_DATETIME_SUB");
                                    OdbcUtils.AssignColumnName(resultSet, 15, "CHAR_OCTET_LENGTH");
                                    OdbcUtils.AssignColumnName(resultSet, 16, "ORDINAL_POSITION");
                                    OdbcUtils.AssignColumnName(resultSet, 17, "IS_NULLABLE");
                                    // Called after renaming, so an override can address columns by
                                    // their standard names.
                                    ReclifyColumnsDataTypeInfo(resultSet);
                                }

                                // Null when the return code was not a success. The empty
                                // eighteen-column table below appears only when a
                                // NativeOdbcException is thrown.
                                return resultSet;
                            }
                            catch (NativeOdbcException ex)
                            {
                                Debug.WriteLine("Error fetching columns: ");
                                Debug.WriteLine(ex.Message);
                                // Need to return an empty dataset here because GetPrimaryKeys() doesn't null check
                                var ds = new FastTable();
                                ds.Columns.Add("TABLE_CAT");
                                ds.Columns.Add("TABLE_SCHEM");
                                ds.Columns.Add("TABLE_NAME");
                                ds.Columns.Add("COLUMN_NAME");
                                ds.Columns.Add("DATA_TYPE");
                                ds.Columns.Add("TYPE_NAME");
                                ds.Columns.Add("COLUMN_SIZE");
                                ds.Columns.Add("BUFFER_LENGTH");
                                ds.Columns.Add("DECIMAL_DIGITS");
                                ds.Columns.Add("NUM_PREC_RADIX");
                                ds.Columns.Add("NULLABLE");
                                ds.Columns.Add("REMARKS");
                                ds.Columns.Add("COLUMN_DEF");
                                ds.Columns.Add("SQL_DATA_TYPE");
                                ds.Columns.Add("SQL_DATETIME_SUB");
                                ds.Columns.Add("CHAR_OCTET_LENGTH");
                                ds.Columns.Add("ORDINAL_POSITION");
                                ds.Columns.Add("IS_NULLABLE");
                                return ds;
                            }
                        }
                    }
                    catch (ConnectionResetException)
                    {
                        ConnectionReset();
                        return null;
                    }
                    catch (AccessViolationException x)
                    {
                        //I'm catching an AccessViolationException because some odbc drivers seemto be able to crash the Shell down
                        //not sure whether this prevent it, but its worth trying
                        ConnectionReset();
                        Debug.WriteLine("GetColumns exception - " + x.Message);
                        return null;
                    }
                }
            }
            TryReconnect();
            return null;
        }

        /// <summary>
        /// Virtual hook called by GetColumns on a renamed result. The base does nothing, so a
        /// derived connection can adjust type columns in place.
        /// </summary>
        protected virtual void ReclifyColumnsDataTypeInfo(FastTable columns)
        {
        }




        private static readonly object indexLock = new object();
        /// <summary>
        /// Gets the indexes for the specified table.
        /// This calls the ODBC SQLStatistics API.
        /// </summary>
        /// <param name="SchemaName"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public FastTable GetIndexes(string SchemaName, string TableName)
        {
            if (ConnectionState.Open.Equals(state))
            {
                try
                {
                    lock (GetLockObject(indexLock))
                    {
                        CheckCurrentSchema(this.CurrentSchema);
                        var stmt = OdbcDriverManager.CreateStatementHandle(this);
                        var hasCatalogs = HasCatalogSupport;
                        FastTable resultSet = null;
                        using (stmt)
                        {
                            try
                            {
                                // IsVisualFoxPro never receives a schema argument, as in
                                // GetColumns.
                                if (IsVisualFoxPro)
                                {
                                    SchemaName = null;
                                }
                                RETURNCODE ret;
                                // With catalogs, SchemaName is sent as the catalog and the schema
                                // argument is null; otherwise it is the schema. The last two
                                // arguments are fixed at 1 and 0 in both branches.
                                if (hasCatalogs)
                                {
                                    Debug.WriteLine(string.Format("Calling SQLStatisticsW in GetIndexes: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, Unique: {3}, Reversed: {4}]", SchemaName ?? "null", "null", TableName ?? "null", (short)1, (short)0));
                                    ret = OdbcAPI.SQLStatisticsW(stmt, SchemaName, OdbcAPI.SQL_NTS, null, OdbcAPI.SQL_NTS, TableName, OdbcAPI.SQL_NTS, 1, 0);
                                }
                                else
                                {
                                    Debug.WriteLine(string.Format("Calling SQLStatisticsW in GetIndexes: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, Unique: {3}, Reversed: {4}]", "null", SchemaName ?? "null", TableName ?? "null", (short)1, (short)0));
                                    ret = OdbcAPI.SQLStatisticsW(stmt, null, OdbcAPI.SQL_NTS, SchemaName, OdbcAPI.SQL_NTS, TableName, OdbcAPI.SQL_NTS, 1, 0);
                                }
                                OdbcDiagnostic.PrintDiagnosticInformation(stmt, ret);
                                if ((short)ret == (short)RETURNCODE.SUCCESS || ret == RETURNCODE.SUCCESS_WITH_INFO)
                                {
                                    resultSet = OdbcDriverManager.ObtainResultSet(this, stmt, "Indexes");
                                }

                                if (resultSet != null && resultSet.Columns.Count > 0)
                                {
                                    Debug.WriteLine(string.Format("SQLStatisticsW returned {0} results.", resultSet.Rows.Count));
                                    // Renames the thirteen standard SQLStatistics result columns
                                    // by position.
                                    OdbcUtils.AssignColumnName(resultSet, 0, "TABLE_CAT");
                                    OdbcUtils.AssignColumnName(resultSet, 1, "TABLE_SCHEM");
                                    OdbcUtils.AssignColumnName(resultSet, 2, "TABLE_NAME");
                                    OdbcUtils.AssignColumnName(resultSet, 3, "NON_UNIQUE");
                                    OdbcUtils.AssignColumnName(resultSet, 4, "INDEX_QUALIFIER");
                                    OdbcUtils.AssignColumnName(resultSet, 5, "INDEX_NAME");
                                    OdbcUtils.AssignColumnName(resultSet, 6, "TYPE");
                                    OdbcUtils.AssignColumnName(resultSet, 7, "ORDINAL_POSITION");
                                    OdbcUtils.AssignColumnName(resultSet, 8, "COLUMN_NAME");
                                    OdbcUtils.AssignColumnName(resultSet, 9, "ASC_OR_DESC");
                                    OdbcUtils.AssignColumnName(resultSet, 10, "CARDINALITY");
                                    OdbcUtils.AssignColumnName(resultSet, 11, "PAGES");
                                    OdbcUtils.AssignColumnName(resultSet, 12, "FILTER_CONDITION");
                                }

                                return resultSet;
                            }
                            catch (NativeOdbcException ex)
                            {
                                // A thrown NativeOdbcException yields null here, unlike GetColumns
                                // and GetPrimaryKeys, which return empty tables with the expected
                                // columns.
                                Debug.WriteLine("GetIndexes exception - " + ex.Message);
                            }
                            return null;
                        }
                    }
                }
                catch (ConnectionResetException)
                {
                    ConnectionReset();
                    return null;
                }
            }
            TryReconnect();
            return null;
        }

        private static readonly object foreignKeyLock = new object();
        /// <summary>
        /// Get the primary keys for the specified table.
        /// This calls the ODBC SQLPrimaryKeys API.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public FastTable GetPrimaryKeys(string owner, string TableName)
        {
            // Checked before the state test, so with this flag off no reconnect prompt is shown
            // and null is returned.
            if (!_returnExtraResultSetInfo)
                return null;

            if (ConnectionState.Open.Equals(state))
            {
                try
                {
                    // Uses primaryKeyLock, the same static lock as GetColumns, so with
                    // multithreading enabled the two operations never run at the same time across
                    // connections.
                    lock (GetLockObject(primaryKeyLock))
                    {
                        FastTable resultSet = null;
                        // GetPrimaryKeyWorkaround receives the table name. Unlike in GetTables, a
                        // workaround result still goes through the column renaming below, which
                        // sits outside the null check.
                        if (OdbcDriverWorkarounds.HasWorkaround(this, "GetPrimaryKeys"))
                        {
                            resultSet = OdbcDriverWorkarounds.GetPrimaryKeyWorkaround(this, "GetPrimaryKeys", TableName);
                        }

                        if (resultSet == null)
                        {
                            var stmt = OdbcDriverManager.CreateStatementHandle(this);

                            using (stmt)
                            {
                                try
                                {
                                    RETURNCODE ret;
                                    // An empty owner sends null catalog and schema with zero
                                    // lengths, so only the table name filters. Otherwise the owner
                                    // goes to the catalog or the schema argument depending on
                                    // HasCatalogSupport.
                                    if (string.IsNullOrEmpty(owner))
                                    {
                                        Debug.WriteLine(string.Format("Calling SQLPrimaryKeysW in GetColumns: [CatalogName: {0}, SchemaName: {1}, TableName: {2}]", "null", "null", TableName ?? "null"));
                                        ret = OdbcAPI.SQLPrimaryKeysW(stmt, null, 0, null, 0, TableName, OdbcAPI.SQL_NTS);
                                    }
                                    else if (HasCatalogSupport)
                                    {
                                        // With catalogs, the owner is passed as the catalog (as GetTables and GetIndexes do).
                                        ret = OdbcAPI.SQLPrimaryKeysW(stmt, owner, OdbcAPI.SQL_NTS, null, 0, TableName, OdbcAPI.SQL_NTS);
                                    }
                                    else
                                    {
                                        Debug.WriteLine(string.Format("Calling SQLPrimaryKeysW in GetColumns: [CatalogName: {0}, SchemaName: {1}, TableName: {2}]", "null", owner ?? "null", TableName ?? "null"));
                                        ret = OdbcAPI.SQLPrimaryKeysW(stmt, null, 0, owner, OdbcAPI.SQL_NTS, TableName, OdbcAPI.SQL_NTS);
                                    }
                                    OdbcDiagnostic.PrintDiagnosticInformation(stmt, ret);
                                    if ((short)ret == (short)RETURNCODE.SUCCESS || ret == RETURNCODE.SUCCESS_WITH_INFO)
                                    {
                                        resultSet = OdbcDriverManager.ObtainResultSet(this, stmt, "PrimaryKeys");
                                    }
                                }
                                catch (NativeOdbcException ex)
                                {
                                    Debug.WriteLine("Failure in GetPrimaryKeys");
                                    Debug.WriteLine(ex.Message);
                                    // Need to return an empty dataset here because GetForeignKey() doesn't null check
                                    var ds = new FastTable();
                                    ds.Columns.Add("TABLE_CAT");
                                    ds.Columns.Add("TABLE_SCHEM");
                                    ds.Columns.Add("TABLE_NAME");
                                    ds.Columns.Add("COLUMN_NAME");
                                    ds.Columns.Add("KEY_SEQ");
                                    ds.Columns.Add("PK_NAME");
                                    return ds;
                                }
                            }
                        }

                        if (resultSet != null && resultSet.Columns.Count > 0)
                        {
                            Debug.WriteLine(string.Format("SQLPrimaryKeysW returned {0} results.", resultSet.Rows.Count));
                            // Renames the six standard SQLPrimaryKeys result columns by position,
                            // for driver and workaround results alike.
                            OdbcUtils.AssignColumnName(resultSet, 0, "TABLE_CAT");
                            OdbcUtils.AssignColumnName(resultSet, 1, "TABLE_SCHEM");
                            OdbcUtils.AssignColumnName(resultSet, 2, "TABLE_NAME");
                            OdbcUtils.AssignColumnName(resultSet, 3, "COLUMN_NAME");
                            OdbcUtils.AssignColumnName(resultSet, 4, "KEY_SEQ");
                            OdbcUtils.AssignColumnName(resultSet, 5, "PK_NAME");
                        }

                        return resultSet;
                    }
                }
                catch (ConnectionResetException)
                {
                    ConnectionReset();
                    return null;
                }
            }
            TryReconnect();
            return null;
        }

        /// <summary>
        /// Get the foreign keys for the specified table.
        /// This calls the ODBC SQLForeignKeys API.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="table"></param>
        /// <param name="keyDirection"></param>
        /// <returns></returns>
        public FastTable GetForeignKeys(string owner, string table, ForeignKeyType keyDirection)
        {
            if (ConnectionState.Open.Equals(state))
            {
                try
                {
                    lock (GetLockObject(foreignKeyLock))
                    {
                        // Syncs Database with CurrentSchema before the key lookup.
                        CheckCurrentSchema(this.CurrentSchema);
                        FastTable resultSet = null;
                        if (OdbcDriverWorkarounds.HasWorkaround(this, "GetForeignKeys"))
                        {
                            // The workaround receives both the table and the direction, so it has
                            // to honour keyDirection itself.
                            resultSet = OdbcDriverWorkarounds.GetForeignKeyWorkaround(this, "GetForeignKeys", table, keyDirection);
                        }

                        if (resultSet == null)
                        {
                            var stmt = OdbcDriverManager.CreateStatementHandle(this);
                            using (stmt)
                            {
                                try
                                {
                                    // Starting as ERROR means a keyDirection that matches neither
                                    // case makes no driver call, reads no result set and returns
                                    // null.
                                    RETURNCODE ret = RETURNCODE.ERROR;
                                    switch (keyDirection)
                                    {
                                        // Keys that refer to other tables: the table goes in the
                                        // foreign-key triple, the last three table arguments, and
                                        // the primary-key side stays open. The result lists this
                                        // table's own foreign keys.
                                        case ForeignKeyType.FOREIGNKEYS_THAT_REFER_TO_OTHER_TABLES:
                                            if (string.IsNullOrEmpty(owner))
                                            {
                                                Debug.WriteLine(string.Format("Calling SQLForeginKeysW in GetForeginKeys: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, CatalogName2: {3}, SchemaName2: {4}, TableName2: {5}]", "null", "null" ,"null", "null", "null", table ?? "null"));
                                                ret = OdbcAPI.SQLForeignKeysW(stmt, null, 0, null, 0, null, 0, null, 0, null, 0, table, OdbcAPI.SQL_NTS);
                                            }
                                            else if (HasCatalogSupport)
                                            {
                                                ret = OdbcAPI.SQLForeignKeysW(stmt, null, 0, null, 0, null, 0, owner, OdbcAPI.SQL_NTS, null, 0, table, OdbcAPI.SQL_NTS);
                                            }
                                            else
                                            {
                                                Debug.WriteLine(string.Format("Calling SQLForeginKeysW in GetForeginKeys: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, CatalogName2: {3}, SchemaName2: {4}, TableName2: {5}]", "null", "null", "null", "null", owner ?? "null", table ?? "null"));
                                                ret = OdbcAPI.SQLForeignKeysW(stmt, null, 0, null, 0, null, 0, null, 0, owner, OdbcAPI.SQL_NTS, table, OdbcAPI.SQL_NTS);
                                            }
                                            break;

                                        // Keys that refer to this table: the table goes in the
                                        // primary-key triple, the first three table arguments. The
                                        // result lists keys in other tables that point here.
                                        case ForeignKeyType.FOREIGNKEYS_THAT_REFER_TO_THIS_TABLE:
                                            if (string.IsNullOrEmpty(owner))
                                            {
                                                Debug.WriteLine(string.Format("Calling SQLForeginKeysW in GetForeginKeys: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, CatalogName2: {3}, SchemaName2: {4}, TableName2: {5}]", "null", "null", table ?? "null", "null", "null", "null"));
                                                ret = OdbcAPI.SQLForeignKeysW(stmt, null, 0, null, 0, table, OdbcAPI.SQL_NTS, null, 0, null, 0, null, 0);
                                            }
                                            else if (HasCatalogSupport)
                                            {
                                                ret = OdbcAPI.SQLForeignKeysW(stmt, owner, OdbcAPI.SQL_NTS, null, 0, table, OdbcAPI.SQL_NTS, null, 0, null, 0, null, 0);
                                            }
                                            else
                                            {
                                                Debug.WriteLine(string.Format("Calling SQLForeginKeysW in GetForeginKeys: [CatalogName: {0}, SchemaName: {1}, TableName: {2}, CatalogName2: {3}, SchemaName2: {4}, TableName2: {5}]", "null", owner ?? "null", table ?? "null", "null", "null", "null"));
                                                ret = OdbcAPI.SQLForeignKeysW(stmt, null, 0, owner, OdbcAPI.SQL_NTS, table, OdbcAPI.SQL_NTS, null, 0, null, 0, null, 0);
                                            }
                                            break;
                                    }
                                    OdbcDiagnostic.PrintDiagnosticInformation(stmt, ret);
                                    if ((short)ret == (short)RETURNCODE.SUCCESS || ret == RETURNCODE.SUCCESS_WITH_INFO)
                                    {
                                        resultSet = OdbcDriverManager.ObtainResultSet(this, stmt, "ForeignKeys");
                                    }
                                }
                                catch (NativeOdbcException ex)
                                {
                                    Debug.WriteLine("Failure in GetForeinKeys");
                                    Debug.WriteLine(ex.Message);
                                    // Need to return an empty dataset here if there's an error
                                    var ds = new FastTable();
                                    ds.Columns.Add("PKTABLE_CAT");
                                    ds.Columns.Add("PKTABLE_SCHEM");
                                    ds.Columns.Add("PKTABLE_NAME");
                                    ds.Columns.Add("PKCOLUMN_NAME");
                                    ds.Columns.Add("FKTABLE_CAT");
                                    ds.Columns.Add("FKTABLE_SCHEM");
                                    ds.Columns.Add("FKTABLE_NAME");
                                    ds.Columns.Add("FKCOLUMN_NAME");
                                    ds.Columns.Add("KEY_SEQ");
                                    ds.Columns.Add("UPDATE_RULE");
                                    ds.Columns.Add("DELETE_RULE");
                                    ds.Columns.Add("FK_NAME");
                                    ds.Columns.Add("PK_NAME");
                                    ds.Columns.Add("DEFERRABILITY");
                                    return ds;
                                }
                            }
                        }

                        if (resultSet != null && resultSet.Columns.Count > 0)
                        {
                            Debug.WriteLine(string.Format("SQLForeignKeysW returned {0} results.", resultSet.Rows.Count));
                            // Renames the fourteen standard SQLForeignKeys result columns by
                            // position, for driver and workaround results alike.
                            OdbcUtils.AssignColumnName(resultSet, 0, "PKTABLE_CAT");
                            OdbcUtils.AssignColumnName(resultSet, 1, "PKTABLE_SCHEM");
                            OdbcUtils.AssignColumnName(resultSet, 2, "PKTABLE_NAME");
                            OdbcUtils.AssignColumnName(resultSet, 3, "PKCOLUMN_NAME");
                            OdbcUtils.AssignColumnName(resultSet, 4, "FKTABLE_CAT");
                            OdbcUtils.AssignColumnName(resultSet, 5, "FKTABLE_SCHEM");
                            OdbcUtils.AssignColumnName(resultSet, 6, "FKTABLE_NAME");
                            OdbcUtils.AssignColumnName(resultSet, 7, "FKCOLUMN_NAME");
                            OdbcUtils.AssignColumnName(resultSet, 8, "KEY_SEQ");
                            OdbcUtils.AssignColumnName(resultSet, 9, "UPDATE_RULE");
                            OdbcUtils.AssignColumnName(resultSet, 10, "DELETE_RULE");
                            OdbcUtils.AssignColumnName(resultSet, 11, "FK_NAME");
                            OdbcUtils.AssignColumnName(resultSet, 12, "PK_NAME");
                            OdbcUtils.AssignColumnName(resultSet, 13, "DEFERRABILITY");
                        }

                        return resultSet;
                    }
                }
                catch (ConnectionResetException)
                {
                    ConnectionReset();
                    return null;
                }
            }
            TryReconnect();
            return null;
        }

        private static readonly object tablePrivilegesLock = new object();
        /// <summary>
        /// Get the list of privileges for this table.
        /// This calls the ODBC SQLTablePrivileges API.
        /// </summary>
        /// <param name="owner"></param>
        /// <param name="TableName"></param>
        /// <returns></returns>
        public FastTable GetTablePrivileges(string owner, string TableName)
        {
            if (ConnectionState.Open.Equals(state))
            {
                try
                {
                    lock (GetLockObject(tablePrivilegesLock))
                    {
                        CheckCurrentSchema(this.CurrentSchema);
                        var stmt = OdbcDriverManager.CreateStatementHandle(this);
                        FastTable resultSet = null;
                        using (stmt)
                        {
                            try
                            {
                                RETURNCODE ret;
                                // The owner, when given, is always the schema argument; this
                                // method has no catalog-support branch.
                                if (string.IsNullOrEmpty(owner))
                                {
                                    Debug.WriteLine(string.Format("Calling SQLTablePrivilegesW in GetTablePrivileges: [CatalogName: {0}, SchemaName: {1}, TableName: {2}]", "null", "null", TableName ?? "null"));
                                    ret = OdbcAPI.SQLTablePrivilegesW(stmt, null, 0, null, 0, TableName, OdbcAPI.SQL_NTS);
                                }
                                else
                                {
                                    Debug.WriteLine(string.Format("Calling SQLTablePrivilegesW in GetTablePrivileges: [CatalogName: {0}, SchemaName: {1}, TableName: {2}]", "null", owner ?? "null", TableName ?? "null"));
                                    ret = OdbcAPI.SQLTablePrivilegesW(stmt, null, 0, owner, OdbcAPI.SQL_NTS, TableName, OdbcAPI.SQL_NTS);
                                }
                                OdbcDiagnostic.PrintDiagnosticInformation(stmt, ret);
                                if ((short)ret == (short)RETURNCODE.SUCCESS || ret == RETURNCODE.SUCCESS_WITH_INFO)
                                {
                                    resultSet = OdbcDriverManager.ObtainResultSet(this, stmt, "TablePrivileges");
                                }
                                if (resultSet != null && resultSet.Columns.Count > 0)
                                {
                                    Debug.WriteLine(string.Format("SQLTablePrivilegesW returned {0} results.", resultSet.Rows.Count));
                                    // Renames the seven standard SQLTablePrivileges result columns
                                    // by position.
                                    OdbcUtils.AssignColumnName(resultSet, 0, "TABLE_CAT");
                                    OdbcUtils.AssignColumnName(resultSet, 1, "TABLE_SCHEM");
                                    OdbcUtils.AssignColumnName(resultSet, 2, "TABLE_NAME");
                                    OdbcUtils.AssignColumnName(resultSet, 3, "GRANTOR");
                                    OdbcUtils.AssignColumnName(resultSet, 4, "GRANTEE");
                                    OdbcUtils.AssignColumnName(resultSet, 5, "PRIVILEGE");
                                    OdbcUtils.AssignColumnName(resultSet, 6, "IS_GRANTABLE");
                                }

                                // Null when the return code was not a success. The empty
                                // seven-column table appears only when a NativeOdbcException is
                                // thrown.
                                return resultSet;
                            }
                            catch (NativeOdbcException ex)
                            {
                                Debug.WriteLine("GetTablePrivileges - exception " + ex.Message);
                                // Need to return an empty dataset here if there is an error
                                var ds = new FastTable();
                                ds.Columns.Add("TABLE_CAT");
                                ds.Columns.Add("TABLE_SCHEM");
                                ds.Columns.Add("TABLE_NAME");
                                ds.Columns.Add("GRANTOR");
                                ds.Columns.Add("GRANTEE");
                                ds.Columns.Add("PRIVILEGE");
                                ds.Columns.Add("IS_GRANTABLE");
                                return ds;
                            }
                        }
                    }
                }
                catch (ConnectionResetException)
                {
                    ConnectionReset();
                    return null;
                }
            }
            TryReconnect();
            return null;
        }

        private static readonly object proceduresLock = new object();
        //
        // Stored Procedure Operations
        //
        /// <summary>
        /// Get the stored procedure list for the specified schema.
        /// This calls the ODBC SQLProcedures API.
        /// </summary>
        /// <param name="SchemaName"></param>
        /// <returns></returns>
        public FastTable GetProcedures(string SchemaName)
        {
            if (ConnectionState.Open.Equals(state))
            {
                try
                {
                    lock (GetLockObject(proceduresLock))
                    {
                        // IsVertica lists procedures by querying its system catalog through
                        // ExecuteSQL instead of SQLProceduresW, and does so before any schema
                        // switch.
                        if (IsVertica)
                        {
                            return getVerticaProcedureList(SchemaName);
                        }

                        // IsNetezza switches to the requested schema before listing. Other DBMSs
                        // only sync Database with CurrentSchema.
                        if (IsNetezza)
                        {
                            CheckCurrentSchema(SchemaName);
                        }
                        else
                        {
                            CheckCurrentSchema(this.CurrentSchema);
                        }
                        FastTable resultSet = null;
                        var stmt = OdbcDriverManager.CreateStatementHandle(this);
                        var hasCatalogs = HasCatalogSupport;
                        using (stmt)
                        {
                            try
                            {
                                RETURNCODE ret;
                                // With catalogs, SchemaName is the catalog argument and the schema
                                // is null; otherwise it is the schema. wildCard is the
                                // procedure-name pattern either way.
                                if (hasCatalogs)
                                {
                                    Debug.WriteLine(string.Format("Calling SQLProceduresW in GetProcedures: [CatalogName: {0}, SchemaName: {1}, TableName: {2}]", SchemaName ?? "null", "null", wildCard ?? "null"));
                                    ret = OdbcAPI.SQLProceduresW(stmt, SchemaName, OdbcAPI.SQL_NTS, null, OdbcAPI.SQL_NTS, wildCard, OdbcAPI.SQL_NTS);
                                }
                                else
                                {
                                    Debug.WriteLine(string.Format("Calling SQLProceduresW in GetProcedures: [CatalogName: {0}, SchemaName: {1}, TableName: {2}]", "null", SchemaName ?? "null", wildCard ?? "null"));
                                    ret = OdbcAPI.SQLProceduresW(stmt, null, OdbcAPI.SQL_NTS, SchemaName, OdbcAPI.SQL_NTS, wildCard, OdbcAPI.SQL_NTS);
                                }
                                OdbcDiagnostic.PrintDiagnosticInformation(stmt, ret);
                                if ((short)ret == (short)RETURNCODE.SUCCESS || ret == RETURNCODE.SUCCESS_WITH_INFO)
                                {
                                    resultSet = OdbcDriverManager.ObtainResultSet(this, stmt, "Procedures");
                                }
                            }
                            catch (NativeOdbcException ex)
                            {
                                Debug.WriteLine("GetProcedures exception - " + ex.Message);
                            }
                            if (resultSet != null && resultSet.Columns.Count > 0)
                            {
                                Debug.WriteLine(string.Format("SQLProceduresW returned {0} results.", resultSet.Rows.Count));
                                // Renames the eight standard SQLProcedures result columns by
                                // position; the filter below reads PROCEDURE_TYPE and
                                // PROCEDURE_NAME by these names.
                                OdbcUtils.AssignColumnName(resultSet, 0, "PROCEDURE_CAT");
                                OdbcUtils.AssignColumnName(resultSet, 1, "PROCEDURE_SCHEM");
                                OdbcUtils.AssignColumnName(resultSet, 2, "PROCEDURE_NAME");
                                OdbcUtils.AssignColumnName(resultSet, 3, "NUM_INPUT_PARAMS");
                                OdbcUtils.AssignColumnName(resultSet, 4, "NUM_OUTPUT_PARAMS");
                                OdbcUtils.AssignColumnName(resultSet, 5, "NUM_RESULT_SETS");
                                OdbcUtils.AssignColumnName(resultSet, 6, "REMARKS");
                                OdbcUtils.AssignColumnName(resultSet, 7, "PROCEDURE_TYPE");

                                // A second table built from resultSet.Clone() receives only the
                                // rows the loop keeps, and it is returned in place of the driver
                                // result.
                                var newTable = resultSet.Clone();
                                var procsNames = new ArrayList();
                                foreach (FastRow row in resultSet.Rows)
                                {
                                    //So called catalog procedure in Netezza, idk how to get call parameters, so let`s exclude it
                                    if (!IsNetezza && !IsSybaseADS && !IsPostgreSQL && row["PROCEDURE_TYPE"] != null)
                                    {
                                        int procType;
                                        // Rows whose PROCEDURE_TYPE parses to 2 are dropped,
                                        // except for IsNetezza, IsSybaseADS and IsPostgreSQL. A
                                        // value that fails to parse leaves procType at 0, so that
                                        // row is kept.
                                        int.TryParse(row["PROCEDURE_TYPE"].ToString(), out procType);
                                        // SQL_PT_FUNCTION
                                        if (procType.Equals(2))
                                            continue;
                                    }
                                    // Keeps the first row for each PROCEDURE_NAME, so two
                                    // overloads named calc give one row. Names are compared as
                                    // exact strings, so Calc and calc both stay.
                                    if (row["PROCEDURE_NAME"] != null && !procsNames.Contains(row["PROCEDURE_NAME"].ToString()))
                                    {
                                        procsNames.Add(row["PROCEDURE_NAME"].ToString());
                                        newTable.AddRowAccepted(row.ItemArray);
                                    }
                                }
                                return newTable;
                            }
                            else
                            {
                                // When the result is null or has no columns, it is returned
                                // without filtering.
                                return resultSet;
                            }
                        }
                    }
                }
                catch (ConnectionResetException)
                {
                    ConnectionReset();
                    return null;
                }
            }
            TryReconnect();
            return null;
        }

        /// <summary>
        /// Only IsAS400 connections have a function list, read from the system routine catalog;
        /// every other DBMS gets null. Unlike the catalog methods, there is no state check and no
        /// lock beyond the one in ExecuteSQL.
        /// </summary>
        public object GetFunctionList(string schema)
        {
            if (this.IsAS400)
                return getiSeriesFunctionsList(schema);
            return null;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a '...' SQL literal: a'b becomes
        /// a''b. Null stays null, and string.Format then inserts an empty string, giving ''.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value?.Replace("'", "''");
        }

        /// <summary>
        /// Reads every projection row for one schema from v_catalog.projections through ExecuteSQL.
        /// Returns null if the statement fails, and column names come back as the query produced
        /// them.
        /// </summary>
        public object GetProjectionList(string Schema)
        {
            string cmd = string.Format("select * from v_catalog.projections where projection_schema = '{0}'", EscapeLiteral(Schema));
            FastTable result = null;
            try
            {
                result = ExecuteSQL(cmd);
            }
            catch(NativeOdbcException ex)
            {
                Debug.WriteLine("GetProjectionList exception -" + ex.Message);
            }
            
            return result;
        }

        /// <summary>
        /// Reads projection column rows filtered by schema and projection name, both escaped;
        /// column names are left as the query returns them.
        /// </summary>
        public FastTable GetProjectionColumns(string Schema, string ProjectionName)
        {
            string cmd = string.Format("select * from v_catalog.projection_columns where table_schema = '{0}' AND projection_name = '{1}'", EscapeLiteral(Schema), EscapeLiteral(ProjectionName));
            FastTable result = null;
            try
            {
                result = ExecuteSQL(cmd);
            }
            catch (NativeOdbcException ex)
            {
                Debug.WriteLine("GetProjectionColumns exception - " + ex.Message);
            }
            return result;            
        }

        /// <summary>
        /// Stands in for SQLProceduresW when IsVertica is true. It reads user functions for the
        /// schema, so the result has the catalog view's columns rather than the ODBC procedure
        /// columns.
        /// </summary>
        private FastTable getVerticaProcedureList(string Schema)
        {
            string cmd = string.Format("select * from v_catalog.user_functions where schema_name = '{0}'", EscapeLiteral(Schema));
            FastTable result = null;
            try
            {
                result = ExecuteSQL(cmd);
            }
            catch (NativeOdbcException ex)
            {
                Debug.WriteLine("getVerticaProcedureList exception - " + ex.Message);
            }

            if (result != null && result.Columns.Count > 0)
            {
                // Renames the two columns callers read by standard name, so the result can be
                // handled like a GetProcedures table.
                OdbcUtils.AssignColumnName(result, result.Columns.IndexOf("schema_name"), "PROCEDURE_SCHEM");
                OdbcUtils.AssignColumnName(result, result.Columns.IndexOf("function_name"), "PROCEDURE_NAME");                
            }

            return result;
        }

        private FastTable getiSeriesFunctionsList(string Schema)
        {
            // Selects rows of type FUNCTION for the schema from QSYS2.SYSROUTINES; the schema
            // value is escaped before being placed in the literal.
            string cmd = string.Format("select * from QSYS2.SYSROUTINES where specific_schema = '{0}' AND ROUTINE_TYPE='FUNCTION'", EscapeLiteral(Schema));
            FastTable result = null;
            try
            {
                result = ExecuteSQL(cmd);
            }
            catch (NativeOdbcException ex)
            {
                Debug.WriteLine("getiSeriesFuncitonList exception - " + ex.Message);
            }
            if (result != null && result.Columns.Count > 0)
            {
                // Maps specific_schema and specific_name to the standard procedure column names
                // used by GetProcedures results.
                OdbcUtils.AssignColumnName(result, result.Columns.IndexOf("specific_schema"), "PROCEDURE_SCHEM");
                OdbcUtils.AssignColumnName(result, result.Columns.IndexOf("specific_name"), "PROCEDURE_NAME");
            }
            return result;
        }

        private static readonly object procedureColumnsLock = new object();
        /// <summary>
        /// Get the list of columns for the specified stored procedure.
        /// This calls the ODBC SQLProcedureColumns API.
        /// </summary>
        /// <param name="SchemaName"></param>
        /// <param name="ProcedureName"></param>
        /// <returns></returns>
        public FastTable GetProcedureColumns(string SchemaName, string ProcedureName)
        {
            if (ConnectionState.Open.Equals(state))
            {
                try
                {
                    lock (GetLockObject(procedureColumnsLock))
                    {

                        // IsVertica builds its parameter list from its own function catalog
                        // through ExecuteSQL, before any schema switch.
                        if (IsVertica)
                        {
                            return getVerticaProcedureColumns(SchemaName, ProcedureName);
                        }

                        // IsNetezza and IsPostgreSQL switch to the requested schema first; others
                        // only sync Database with CurrentSchema.
                        if (IsNetezza || IsPostgreSQL)
                        {
                            CheckCurrentSchema(SchemaName);
                        }
                        else
                        {
                            CheckCurrentSchema(this.CurrentSchema);
                        }
                        Debug.WriteLine("GetProcedureColumns");
                        FastTable resultSet = null;
                        var stmt = OdbcDriverManager.CreateStatementHandle(this);
                        bool hasCatalogs = HasCatalogSupport;
                        using (stmt)
                        {
                            try
                            {
                                RETURNCODE ret;
                                // With catalogs, SchemaName is the catalog argument; otherwise it
                                // is the schema. wildCard is the column-name pattern either way.
                                if (hasCatalogs)
                                {
                                    Debug.WriteLine(string.Format("Calling SQLProcedureColumnsW in GetProcedureColumns: [CatalogName: {0}, SchemaName: {1}, ProcedureName: {2}, ColumnName: {3}]", SchemaName ?? "null", "null", ProcedureName ?? "null", wildCard ?? "null"));
                                    ret = OdbcAPI.SQLProcedureColumnsW(stmt, SchemaName, OdbcAPI.SQL_NTS, null, OdbcAPI.SQL_NTS, ProcedureName, OdbcAPI.SQL_NTS, wildCard, OdbcAPI.SQL_NTS);
                                }
                                else
                                {
                                    Debug.WriteLine(string.Format("Calling SQLProcedureColumnsW in GetProcedureColumns: [CatalogName: {0}, SchemaName: {1}, ProcedureName: {2}, ColumnName: {3}]", "null", SchemaName ?? "null", ProcedureName ?? "null", wildCard ?? "null"));
                                    ret = OdbcAPI.SQLProcedureColumnsW(stmt, null, OdbcAPI.SQL_NTS, SchemaName, OdbcAPI.SQL_NTS, ProcedureName, OdbcAPI.SQL_NTS, wildCard, OdbcAPI.SQL_NTS);
                                }
                                OdbcDiagnostic.PrintDiagnosticInformation(stmt, ret);
                                if ((short)ret == (short)RETURNCODE.SUCCESS || ret == RETURNCODE.SUCCESS_WITH_INFO)
                                {
                                    resultSet = OdbcDriverManager.ObtainResultSet(this, stmt, "ProcedureColumns");
                                }
                            }
                            catch (NativeOdbcException ex)
                            {
                                Debug.WriteLine("GetProcedureColumns exception -" + ex.Message);
                            }
                            if (resultSet != null && resultSet.Columns.Count > 0)
                            {
                                Debug.WriteLine(string.Format("SQLProcedureColumnsW returned {0} results.", resultSet.Rows.Count));
                                // Renames the nineteen standard SQLProcedureColumns result columns
                                // by position.
                                OdbcUtils.AssignColumnName(resultSet, 0, "PROCEDURE_CAT");
                                OdbcUtils.AssignColumnName(resultSet, 1, "PROCEDURE_SCHEM");
                                OdbcUtils.AssignColumnName(resultSet, 2, "PROCEDURE_NAME");
                                OdbcUtils.AssignColumnName(resultSet, 3, "COLUMN_NAME");
                                OdbcUtils.AssignColumnName(resultSet, 4, "COLUMN_TYPE");
                                OdbcUtils.AssignColumnName(resultSet, 5, "DATA_TYPE");
                                OdbcUtils.AssignColumnName(resultSet, 6, "TYPE_NAME");
                                OdbcUtils.AssignColumnName(resultSet, 7, "COLUMN_SIZE");
                                OdbcUtils.AssignColumnName(resultSet, 8, "BUFFER_LENGTH");
                                OdbcUtils.AssignColumnName(resultSet, 9, "DECIMAL_DIGITS");
                                OdbcUtils.AssignColumnName(resultSet, 10, "NUM_PREC_RADIX");
                                OdbcUtils.AssignColumnName(resultSet, 11, "NULLABLE");
                                OdbcUtils.AssignColumnName(resultSet, 12, "REMARKS");
                                OdbcUtils.AssignColumnName(resultSet, 13, "COLUMN_DEF");
                                OdbcUtils.AssignColumnName(resultSet, 14, "SQL_DATA_TYPE");
                                OdbcUtils.AssignColumnName(resultSet, 15, "SQL_DATETIME_SUB");
                                OdbcUtils.AssignColumnName(resultSet, 16, "CHAR_OCTET_LENGTH");
                                OdbcUtils.AssignColumnName(resultSet, 17, "ORDINAL_POSITION");
                                OdbcUtils.AssignColumnName(resultSet, 18, "IS_NULLABLE");
                            }
                            //Populate the additional column type name column
                            if (resultSet != null)
                            {
                                // Adds a label column, named by Global.GetString, filled from
                                // column index 4, which is COLUMN_TYPE after renaming. A row whose
                                // COLUMN_TYPE is 5 is labelled Return value. The column is added
                                // even when no rows came back.
                                var colColumnTypeName = Global.GetString("COLUMN_TYPE_NAME");
                                resultSet.Columns.Add(colColumnTypeName);
                                foreach (FastRow row in resultSet.Rows)
                                {
                                    switch ((int.Parse((row[4]).ToString())))
                                    {
                                        case 1:
                                            row[colColumnTypeName] = "Input";
                                            break;
                                        case 2:
                                            row[colColumnTypeName] = "Input/Output";
                                            break;
                                        case 3:
                                            row[colColumnTypeName] = "Result column";
                                            break;
                                        case 4:
                                            row[colColumnTypeName] = "Output";
                                            break;
                                        case 5:
                                            row[colColumnTypeName] = "Return value";
                                            break;
                                        default:
                                            row[colColumnTypeName] = "Unknown";
                                            break;
                                    }
                                }
                            }
                            return resultSet;
                        }
                    }
                }
                catch (ConnectionResetException)
                {
                    ConnectionReset();
                    return null;
                }
            }
            TryReconnect();
            return null;
        }

        /// <summary>
        /// Builds a procedure-columns table from the function's catalog row: first the return type
        /// as an unnamed Output row, then one Input row per declared argument, all marked not
        /// nullable. Only the first row of the query is read.
        /// </summary>
        private FastTable getVerticaProcedureColumns(string SchemaName, string ProcedureName)
        {
            string cmd = string.Format("select \r\n" +
                                       "function_return_type,  \r\n" +
                                       "function_argument_type\r\n" +
                                       "from v_catalog.user_functions \r\n" +
                                       "where schema_name = '{0}' AND function_name = '{1}'", EscapeLiteral(SchemaName), EscapeLiteral(ProcedureName));
                                      
            FastTable dataTable = null;
            try
            {
                dataTable = ExecuteSQL(cmd);

            }
            catch (NativeOdbcException ex)
            {
                Debug.WriteLine("getVerticaProcedureColumns exception - " + ex.Message);
            }

            if(dataTable != null)
            {
                var retTable = new FastTable();
                retTable.Columns.Add(new FastColumn("COLUMN_NAME"));
                retTable.Columns.Add(new FastColumn("COLUMN_TYPE_NAME"));
                retTable.Columns.Add(new FastColumn("TYPE_NAME"));
                retTable.Columns.Add(new FastColumn("NULLABLE", typeof(bool)));

                // The return value comes first, with an empty COLUMN_NAME, so callers can tell it
                // from the named arguments.
                string retValType = ((FastRow)dataTable.Rows[0])["function_return_type"].ToString();
                retTable.AddRow(new object[] { string.Empty, "Output", retValType, false});


                // function_argument_type is split on commas and each part on spaces. 'a Integer, b
                // Varchar' gives rows a/Integer and b/Varchar. A part with a single token is
                // skipped, and only the second token becomes TYPE_NAME, so 'x long varchar'
                // records long.
                string[] argTypes = ((FastRow)dataTable.Rows[0])["function_argument_type"].ToString().Split(new[] { ',' });
                foreach (string arg in argTypes)
                {
                    string[] type = arg.Split(new[] {' '}, StringSplitOptions.RemoveEmptyEntries);
                    if (type != null && type.Length > 1)
                    {
                        retTable.AddRow(new object[] { type[0], "Input", type[1], false});
                    }
                }

                return retTable;
            }
            // Reached only when ExecuteSQL returned null, so null goes back to the caller.
            return dataTable;
        }

        /// <summary>
        /// Asks the user with a modal Yes/No confirmation. Yes calls Open on this instance with the
        /// same connection string; No raises ConnectionLost with false so listeners can close
        /// dependent views. The catalog method that called this still returns null afterwards.
        /// </summary>
        internal void TryReconnect()
        {
            string cButtonsMes = Global.GetString("The connection is closed, would you like to reconnect?");
            var askUserReconnect = ConfirmationForm.Show(ConfirmationButtons.YesNo, SystemIcons.Error, Global.GetString("Communication Link Failure"), cButtonsMes);
            if (askUserReconnect == DialogResult.Yes)
            {
                // Open reports failure through State, not an exception, so a failed reconnect
                // leaves the connection Closed with no further prompt.
                Open();
            }
            else
            {
                //Let`s close all tabs that might rely on connection
                ConnectionLost?.Invoke(this, new ConnectionLostArgs(this, false));
            }
        }

        /// <summary>
        /// Runs the SQL text as given with SQLExecDirectW on a new statement and returns the result
        /// read from it. It returns null when the return code is not a success or a
        /// NativeOdbcException is thrown, and it does not check state. Text built from names should
        /// pass them through EscapeLiteral, as the DBMS-specific helpers here do.
        /// </summary>
        public FastTable ExecuteSQL(string SQLText)
        {
            lock(GetLockObject(this))
            {
                try
                {
                    Debug.WriteLine("ExecuteSQL: " + SQLText);
                    var stmt = OdbcDriverManager.CreateStatementHandle(this);
                    // The same object is locked again here; monitors are re-entrant on the owning
                    // thread, so this inner lock never waits.
                    lock (GetLockObject(this))
                    {
                        using (stmt)
                        {
                            try
                            {
                                RETURNCODE ret = OdbcAPI.SQLExecDirectW(stmt, SQLText, OdbcAPI.SQL_NTS);
                                OdbcDiagnostic.PrintDiagnosticInformation(stmt, ret);
                                if ((short)ret == (short)RETURNCODE.SUCCESS || ret == RETURNCODE.SUCCESS_WITH_INFO)
                                {
                                    return OdbcDriverManager.ObtainResultSet(this, stmt, "ResultSet");
                                }
                            }
                            catch (NativeOdbcException ex)
                            {
                                Debug.WriteLine("ExecuteSQL exception - " + ex.Message);
                            }
                            return null;
                        }
                    }
                }
                catch (ConnectionResetException)
                {
                    // A reset while executing closes the connection and raises ConnectionLost, as
                    // in the catalog methods.
                    ConnectionReset();
                    return null;
                }
            }
        }

        /// <summary>
        /// Decides whether names go in the catalog or the schema argument of the catalog calls. The
        /// DBMSs tested first always count as schema-only, and IsUniVerse always counts as
        /// catalog-based. Every other DBMS follows the driver's CatalogName report, where only the
        /// exact value Y counts as support.
        /// </summary>
        public bool HasCatalogSupport
        {
            get
            {
                // We know AS400 only supports SCHEMA
                if (IsAS400 || IsProgress || IsPostgreSQL || IsVertica || IsOptim || IsClouderaImpala || IsSpark || IsHive)
                {
                    return false;
                }
                if (IsUniVerse)
                {
                    return true;
                }
                return supportedSQLInfo.CatalogName.Equals("Y");
            }
        }

        public OdbcDriverInformation DriverInformation
        {
            get
            {
                return this.driverInfo;
            }
        }

        public OdbcDBMSInformation DBMSInformation
        {
            get
            {
                return this.dbmsInfo;
            }
        }

        public OdbcDataSourceInformation DataSourceInformation
        {
            get
            {
                return this.dsInfo;
            }
        }

        public OdbcSupportedSQLInformation SupportedSQLInformation
        {
            get
            {
                return this.supportedSQLInfo;
            }
        }

        public OdbcSQLLimitsInformation SqlLimitsInformation
        {
            get
            {
                return this.sqlLimitsInfo;
            }
        }

        public OdbcScalarFunctionInformation ScalarFunctionInformation
        {
            get
            {
                return this.scalarFunctionInfo;
            }
        }

        /// <summary>
        /// Sets the driver's autocommit attribute. An invalid handle returns silently, and a
        /// failing call only prints diagnostics, so callers see no error.
        /// </summary>
        public void SetAutoCommit(bool value)
        {
            RETURNCODE ret = RETURNCODE.ERROR;

            if (ConnectionHandle.IsInvalid)
                return;

            if (value)
            {
                ret = OdbcAPI.SQLSetConnectAttrW(ConnectionHandle, CONNECTION_ATTRIBUTES.SQL_ATTR_AUTOCOMMIT, (IntPtr)SQL_AUTOCOMMIT_OPTION.SQL_AUTOCOMMIT_ON, 0);
            }
            else
            {
                ret = OdbcAPI.SQLSetConnectAttrW(ConnectionHandle, CONNECTION_ATTRIBUTES.SQL_ATTR_AUTOCOMMIT, (IntPtr)SQL_AUTOCOMMIT_OPTION.SQL_AUTOCOMMIT_OFF, 0);
            }
            OdbcDiagnostic.PrintDiagnosticInformation(ConnectionHandle, ret);
        }

        /// <summary>
        /// Isolation level and connection are handed to OdbcTransaction, which is created here
        /// without any further check.
        /// </summary>
        protected override DbTransaction BeginDbTransaction(System.Data.IsolationLevel il)
        {
            return new OdbcTransaction(this, il);
        }

        /// <summary>
        /// Close runs first so state is no longer Open, then ConnectionLost is raised with true.
        /// Listeners see a closed connection.
        /// </summary>
        private void ConnectionReset()
        {
            Close();
            ConnectionLost?.Invoke(this, new ConnectionLostArgs(this, true));
        }

        /// <summary>
        /// Only an Open connection is disconnected; in any other state, including Broken, the call
        /// does nothing. A failed disconnect marks the state Broken, and the handle is closed in
        /// every outcome, so the next Open has to allocate a new one.
        /// </summary>
        public override void Close()
        {
            lock (GetLockObject(this))
            {
                if (ConnectionState.Open.Equals(state))
                {
                    // Driver and DBMS names are read for the log before the disconnect, while the
                    // handle is still usable.
                    Debug.WriteLine(string.Format("Closing connection - [Driver: {0}, DBMS Name: {1}]", this.DriverInformation.DriverName, this.DBMSInformation.DBMSName));
                    try
                    {
                        if (OdbcDriverManager.PerformDisconnect(connectionHandle))
                        {
                            state = ConnectionState.Closed;
                            Debug.WriteLine("Done.");
                        }
                        else
                        {
                            state = ConnectionState.Broken;
                            Debug.WriteLine("Error closing connection...");
                        }
                    }
                    catch (ConnectionResetException)
                    {
                        state = ConnectionState.Broken;
                        Debug.WriteLine("Error closing connection...");
                    }
                    // Closing the handle after the disconnect attempt is what makes Open call
                    // CreateHandle next time.
                    connectionHandle.Close();
                }
            }
        }

        /// <summary>
        /// Switches the active schema or catalog, either with DBMS-specific SQL run through a
        /// command or, for other drivers, with the SQL_ATTR_CURRENT_CATALOG attribute. Any
        /// NativeOdbcException or DatabaseException sets schemaChangeUnsupported, which disables
        /// later changes on this instance; a reset closes the connection instead.
        /// </summary>
        public override void ChangeDatabase(string databaseName)
        {
            // Only change database if database parameter is passed in. Jet connections are unable to change database
            if (false == string.IsNullOrEmpty(databaseName) && false == IsJetEngineConnection && false == schemaChangeUnsupported)
            {
                lock (GetLockObject(this))
                {
                    Debug.WriteLine(string.Format("Changing Database to {0} on connection({1})", databaseName, connectionHandle.Handle));
                    try
                    {
                        // Each branch builds the DBMS's own switch statement. For example,
                        // IsPostgreSQL with the name sales sends SET search_path TO sales, public,
                        // which keeps public on the search path.
                        if (DBMSInformation.DBMSName.IndexOf("Oracle", StringComparison.InvariantCultureIgnoreCase) >= 0)
                        {
                            ExecuteChangeDatabaseStmn(string.Format("ALTER SESSION SET CURRENT_SCHEMA={0}", databaseName));
                        }
                        else if (IsPostgreSQL)
                        {
                            ExecuteChangeDatabaseStmn(string.Format("SET search_path TO {0}, public", databaseName));
                        }
                        else if (IsTeradata)
                        {
                            ExecuteChangeDatabaseStmn(string.Format("database {0}", databaseName));
                        }
                        else if (IsVertica)
                        {
                            ExecuteChangeDatabaseStmn(string.Format("SET SEARCH_PATH TO {0}", databaseName));
                        }
                        else if (IsHana || IsAS400)
                        {
                            ExecuteChangeDatabaseStmn(string.Format(" SET SCHEMA {0}", databaseName));
                        }
                        else if (IsClouderaImpala || IsSpark || IsHive)
                        {
                            ExecuteChangeDatabaseStmn(string.Format("USE {0}", databaseName));
                        }
                        else
                        {
                            // Fallback for other drivers: the name is copied to unmanaged UTF-16
                            // memory and set as the current catalog with a null-terminated length.
                            OdbcAPI.RETURNCODE ret = OdbcAPI.SQLSetConnectAttrW(connectionHandle, OdbcAPI.CONNECTION_ATTRIBUTES.SQL_ATTR_CURRENT_CATALOG, Marshal.StringToHGlobalUni(databaseName), OdbcAPI.SQL_NTS);
                            OdbcDiagnostic.PrintDiagnosticInformation(connectionHandle, ret);
                        }
                    }
                    catch (NativeOdbcException)
                    {
                        Debug.WriteLine("Failed to change schema on this connection.");
                        schemaChangeUnsupported = true;
                    }
                    catch (DatabaseException)
                    {
                        Debug.WriteLine("Failed to change schema on this connection.");
                        schemaChangeUnsupported = true;
                    }
                    catch (ConnectionResetException)
                    {
                        ConnectionReset();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the statement through an OdbcCommand on this connection; failures surface as
        /// exceptions that ChangeDatabase catches.
        /// </summary>
        private void ExecuteChangeDatabaseStmn(string statement)
        {
            var cmd = this.CreateCommand();
            cmd.CommandText = statement;
            cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// Reads SQL_ATTR_CURRENT_CATALOG into a 10000-byte buffer and decodes the returned length
        /// as UTF-16. IsXactly skips the driver and returns an empty string, as does a thrown
        /// NativeOdbcException.
        /// </summary>
        public string CurrentSchema
        {
            get
            {
                if (IsXactly)
                    return string.Empty;

                byte[] catalogName = new byte[10000];
                int retLen = 0;
                try
                {
                    Debug.WriteLine("Calling SQLGetConnectAttrW for current catalog.");
                    var ret = OdbcAPI.SQLGetConnectAttrW(connectionHandle, CONNECTION_ATTRIBUTES.SQL_ATTR_CURRENT_CATALOG, catalogName, 10000, ref retLen);
                    OdbcDiagnostic.PrintDiagnosticInformation(connectionHandle, ret);
                    // For IsSybaseASE, the reported length is halved before decoding: a reported
                    // 12 decodes only the first 6 bytes, which is 3 characters.
                    if (IsSybaseASE)
                    {
                        retLen = retLen / 2;
                    }
                    // For other drivers, retLen is taken as a byte count: a catalog named abc
                    // comes back as 6 bytes and decodes to 3 characters.
                    string schema = Encoding.Unicode.GetString(catalogName, 0, retLen);
                    Debug.WriteLine("SQLGetConnectAttrW returned: " + schema);
                    return schema;
                }
                catch (NativeOdbcException)
                {
                    return string.Empty;
                }
            }
        }

        /// <summary>
        /// DbConnection.CreateCommand calls this, so every command created from this connection is
        /// an OdbcCommand bound to it.
        /// </summary>
        protected override DbCommand CreateDbCommand()
        {
            return new OdbcCommand(this);
        }

        /// <summary>
        /// IsUniVerse never has owners and IsOptim always does. Otherwise the connection must be
        /// Open, support catalogs and report a non-empty schema term, so a closed connection
        /// reports false.
        /// </summary>
        public bool HasOwner
        {
            get
            {
                if (IsUniVerse)
                {
                    return false;
                }
                
                if(this.IsOptim)
                {
                    return true;
                }
                else
                {
                    return ConnectionState.Open.Equals(State) && HasCatalogSupport && !string.IsNullOrEmpty(this.DataSourceInformation.SchemaTerm);
                }
            }
        }

        /// <summary>
        /// Connects with SQL_DRIVER_NOPROMPT and no parent window, so a connection string missing
        /// required values fails instead of prompting. A false result from the driver manager sets
        /// state to Closed rather than throwing, so callers check State.
        /// </summary>
        public override void Open()
        {
            state = ConnectionState.Connecting;

            Debug.WriteLine("Connecting...");
            // A handle closed by Close is replaced, so Open can follow Close. The info objects
            // are rebuilt on the new handle.
            if (connectionHandle.IsClosed || connectionHandle.IsInvalid)
            {
                // After a Close, the handle is replaced here and the info objects are rebuilt on
                // it.
                CreateHandle();
            }
            if (OdbcDriverManager.PerformConnectionWithCompletionMode(connectionHandle, System.IntPtr.Zero, connectionString, OdbcAPI.DRIVER_COMPLETION_MODES.SQL_DRIVER_NOPROMPT))
            {
                state = ConnectionState.Open;
                Debug.WriteLine(string.Format("Connection open - [Driver Name: {0}, Database Name: {1}, DBMS Name: {2}, Driver Version: {3}]", DriverInformation.DriverName, DBMSInformation.DatabaseName, DBMSInformation.DBMSName, DriverInformation.DriverVersion));
            }
            else
            {
                state = ConnectionState.Closed;
            }
        }

        /// <summary>
        /// Connects with SQL_DRIVER_COMPLETE_REQUIRED and the foreground window as parent, so the
        /// driver may prompt for missing required values. A connection string without a Driver
        /// entry throws NativeOdbcException before any connect attempt.
        /// </summary>
        public void OpenOnTheFly()
        {
            state = ConnectionState.Connecting;
            if (string.IsNullOrEmpty(parser.Driver))
            {
                throw new NativeOdbcException("Need at least the driver name to connect on the fly.");
            }
            if (OdbcDriverManager.PerformConnectionWithCompletionMode(connectionHandle, OdbcUtils.GetForegroundWindow(), connectionString, OdbcAPI.DRIVER_COMPLETION_MODES.SQL_DRIVER_COMPLETE_REQUIRED))
            {
                state = ConnectionState.Open;
            }
            else
            {
                state = ConnectionState.Closed;
            }
        }

        /// <summary>
        /// Passes the isolation enum value as the attribute pointer argument; a failing call only
        /// prints diagnostics.
        /// </summary>
        public void SetIsolationOption(OdbcAPI.TXN_ISOLATION_OPTION value)
        {
            OdbcAPI.RETURNCODE ret = OdbcAPI.RETURNCODE.ERROR;
            ret = OdbcAPI.SQLSetConnectAttrW(ConnectionHandle, CONNECTION_ATTRIBUTES.SQL_ATTR_TXN_ISOLATION, (IntPtr)value, 0);
            OdbcDiagnostic.PrintDiagnosticInformation(ConnectionHandle, ret);
        }

        /// <summary>
        /// Per-instance cache of the default owner for each schema name. Entries are added once and
        /// never refreshed, including fallback values stored after a failed query.
        /// </summary>
        private Dictionary<string, string> _defaultOwnerCache = new Dictionary<string, string>();

        /// <summary>
        /// Only IsNetezza looks up an owner; any other DBMS gets an empty string, and a null or
        /// empty schema gives null.
        /// </summary>
        public string GetDefaultOwner(string schema)
        {
            if (string.IsNullOrEmpty(schema))
                return null;

            var owner = string.Empty;

            if (IsNetezza)
            {
                // The user name is the fallback when the query fails or returns no usable value.
                // For example, schema SALES with no DEFSCHEMA row caches the user name for SALES.
                owner = this.DataSourceInformation.UserName;
                if (_defaultOwnerCache.ContainsKey(schema))
                {
                    owner = _defaultOwnerCache[schema];
                }
                else
                {
                    try
                    {
                        var results = this.ExecuteSQL($"SELECT DEFSCHEMA FROM _V_DATABASE WHERE DATABASE = '{EscapeLiteral(schema)}'");
                        if (results != null && results.Rows.Count > 0 && results.Rows[0][0] != null && !(results.Rows[0][0] is DBNull))
                            owner = results.Rows[0][0].ToString();
                    }
                    catch
                    {
                    }

                    // The owner is cached whether it came from the query or the fallback, so a
                    // failed lookup is not retried for that schema.
                    _defaultOwnerCache.Add(schema, owner);
                }
            }
            return owner;
        }


        /// <summary>
        /// This method attempt to set the active database for the connection during OdbcCommand execution.
        /// </summary>
        private void CheckCurrentSchema(string schema)
        {
            // Calls ChangeDatabase only when the name differs from Database under case-sensitive
            // equality, so Sales and sales trigger a change. Exceptions of type
            // NativeOdbcException are logged and ignored here.
            if (!this.Database.Equals(schema))
            {
                try
                {
                    ChangeDatabase(schema);
                }
                catch (NativeOdbcException ex)
                {
                    Debug.WriteLine(ex.Message);
                }
            }
        }

        public override string ConnectionString
        {
            get
            {
                return connectionString;
            }
            set
            {
                parser = new ConnectionStringParser(connectionString);
                connectionString = value;
            }
        }

        public override int ConnectionTimeout
        {
            // Always the fixed value; nothing in the connection string changes it.
            get { return connectionTimeout; }
        }

        public override string Database
        {
            // IsCsvText connections report the driver's current catalog; others report the
            // database name held by the DBMS info object on the current handle.
            get 
            {
                if (IsCsvText)
                    return CurrentSchema;
                else
                    return dbmsInfo.DatabaseName; 
            }
        }

        public override ConnectionState State
        {
            get { return state; }
        }

        /// <summary>
        /// Creates an unopened connection with the same string and multithreading flag. Extra
        /// result-set info is always enabled on the copy, whatever this instance has.
        /// </summary>
        public virtual object Clone()
        {
            return new NativeOdbcConnection(connectionString, true, _isMultithreadingEnabled /*this is to enable threading for connection string in tab*/);
        }

        /// <summary>
        /// Parses the driver's supported ODBC version: 02.50 gives major 2 and returns true, while
        /// 03.80 returns false. The string has to parse as System.Version.
        /// </summary>
        public bool IsPre30Driver()
        {
            var v = new Version(this.DriverInformation.DriverSupportedODBCVersion);
            return v.Major < 3;
        }

        /// <summary>
        /// Matches the two driver file names exactly, ignoring case. Jet connections skip schema
        /// changes and the schema-list driver call, and send a null schema pattern in GetTables.
        /// </summary>
        public bool IsJetEngineConnection
        {
            get
            {
                return DriverInformation.DriverName.Equals("odbcjt32.dll", StringComparison.InvariantCultureIgnoreCase) || DriverInformation.DriverName.Equals("ACEODBC.DLL", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public bool IsUniVerse
        {
            get
            {
                // An exact, case-insensitive match on the DBMS name; this flag forces catalog
                // support on and HasOwner off.
                return DBMSInformation.DBMSName.Equals("UniVerse", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public bool IsProgress
        {
            get
            {
                return DBMSInformation.DBMSName.Equals("Progress", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public bool IsVertica
        {
            get
            {
                // Either of two exact DBMS names, ignoring case. This flag routes procedure
                // lookups to ExecuteSQL queries and turns off catalog support.
                return DBMSInformation.DBMSName.Equals("Vertica Database", StringComparison.InvariantCultureIgnoreCase) ||
                       DBMSInformation.DBMSName.Equals("Vertica Analytic Database", StringComparison.InvariantCultureIgnoreCase);
            }
        }
        public bool IsHive
        {
            get
            {
                // Matches HIVE anywhere in the upper-cased DBMS name, so any name containing it,
                // in any case, counts.
                var dbmsName = DBMSInformation.DBMSName.ToUpper();
                return dbmsName.Contains("HIVE");
            }
        }
        public bool IsPostgreSQL
        {
            get
            {
                // Also true for any IsRedShift name, so the pg_ filter, the search_path switch and
                // the schema-only layout apply there too.
                return DBMSInformation.DBMSName.Equals("PostgreSQL", StringComparison.InvariantCultureIgnoreCase) || this.IsRedShift;
            }
        }
        public bool IsRedShift
        {
            get
            {
                return DBMSInformation.DBMSName.IndexOf("RedShift", StringComparison.InvariantCultureIgnoreCase) > -1;
            }
        }

        public bool IsOptim
        {
            get
            {
                // Matches anywhere in the DBMS name, ignoring case; a true value makes HasOwner
                // true and turns off catalog support.
                var index = DBMSInformation.DBMSName.IndexOf("Optim", StringComparison.InvariantCultureIgnoreCase);
                return index >= 0;
            }
        }

        // Informatica 10.x DSS engine
        // Actually the Informatica engine is used by VisualFox and Foxpro and possibly more.
        public bool IsInformatica
        {
            get
            {
                // Any DBMS name containing SSA, ignoring case, counts.
                var index = DBMSInformation.DBMSName.IndexOf("SSA", StringComparison.InvariantCultureIgnoreCase);
                return index >= 0;
            }
        }

        public bool IsSybaseASE
        {
            get
            {
                // Decided by the exact driver name, not the DBMS name; it changes how
                // CurrentSchema measures the returned catalog length.
                return DriverInformation.DriverName.Equals("Adaptive Server Enterprise", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public bool IsSybaseADS
        {
            get
            {
                return DriverInformation.DriverName.Equals("ADSODBC.DLL", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public bool IsHana
        {
            get
            {
                // Lower-cases the DBMS name and looks for hdb anywhere in it; a true value selects
                // the SET SCHEMA switch in ChangeDatabase.
                return DBMSInformation.DBMSName.ToLower().Contains("hdb");
            } 
        }

        /// <summary>
        /// Set from outside; when true, Database reports CurrentSchema instead of the DBMS database
        /// name.
        /// </summary>
        public bool IsCsvText { get; set; }

        public bool IsAS400
        {
            get
            {
                //DB2/400 DB2 UDB for iSeries
                return DBMSInformation.DBMSName.Equals("AS", StringComparison.InvariantCultureIgnoreCase) || DBMSInformation.DBMSName.Equals("DB2/400 SQL", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public bool IsRecital
        {
            get
            {
                return DBMSInformation.DBMSName.IndexOf("Recital", StringComparison.InvariantCultureIgnoreCase) >= 0;
            }
        }

        public bool IsNetezza
        {
            get
            {
                return DBMSInformation.DBMSName.IndexOf("Netezza", StringComparison.InvariantCultureIgnoreCase) >= 0;
            }
        }

        public bool IsInformix
        {
            get
            {
                return DBMSInformation.DBMSName.Equals("Informix", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public bool IsTeradata
        {
            get
            {
                return DBMSInformation.DBMSName.Equals("Teradata", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public bool IsVisualFoxPro
        {
            get
            {
                return DriverInformation.DriverName.Equals("VFPODBC.DLL", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public bool IsSSPS
        {
            get
            {
                return DriverInformation.DriverName.Equals("spodbc32.dll", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        public bool IsCIS
        {
            get
            {
                // True for a driver name starting with Composite, or for the lower-cased text
                // shown here in either the driver or the DBMS name.
                return DriverInformation.DriverName.StartsWith("Composite", StringComparison.InvariantCultureIgnoreCase) ||
                    DriverInformation.DriverName.ToLowerInvariant().Contains("cisco information server") ||
                    DBMSInformation.DBMSName.ToLowerInvariant().Contains("cisco information server");
            }
        }

        public bool IsClouderaImpala
        {
            get
            {
                // Both words have to appear in the lower-cased driver name; this flag turns off
                // catalog support and selects the USE statement in ChangeDatabase.
                return DriverInformation.DriverName.ToLower().Contains("cloudera") && DriverInformation.DriverName.ToLower().Contains("impala");
            }
        }

        public bool IsClouderaImpalaWithoutViewSupport
        {
            get
            {
                // Adds a driver version check to the name match: 2.5.35 compares below 2.5.36 and
                // counts, while 2.6.0 does not. DriverVersion has to parse as System.Version.
                return DriverInformation.DriverName.ToLower().Contains("cloudera") && DriverInformation.DriverName.ToLower().Contains("impala") && (new Version(DriverInformation.DriverVersion).CompareTo(new Version("2.5.36")) < 0);
            }
        }

        public bool IsSpark
        {
            get
            {
                // Matches spark anywhere in the lower-cased driver name.
                return DriverInformation.DriverName.ToLower().Contains("spark");
            }
        }

        public bool IsFileMaker
        {
            get
            {
                return DBMSInformation.DBMSName.IndexOf("FileMaker", StringComparison.InvariantCultureIgnoreCase) >= 0;
            }
        }

        public bool IsXactly
        {
            get
            {
                return DBMSInformation.DBMSName.IndexOf("Xactly", StringComparison.InvariantCultureIgnoreCase) >= 0;
            }
        }

        /// <summary>
        /// Both ADO.NET properties come straight from the DBMS info object, so they reflect the
        /// handle built by the last CreateHandle.
        /// </summary>
        public override string DataSource
        { get { return DBMSInformation.DBMSName; } }

        public override string ServerVersion
        { get { return DBMSInformation.DBMSVersion; } }

        /// <summary>
        /// Request values for GetTables. Every value except ALL has a fixed type list there, and
        /// ALL falls to the driver's own list from GetTableTypes.
        /// </summary>
        public enum TableTypes
        {
            ALL,
            Tables,
            SystemTables,
            UserAndSystemTables,
            UserAndSystemTablesWithSynonyms,
            SystemViews,
            UserAndSystemViews,
            UserTablesAndSynonyms,
            Views,
            Synonyms,
            TablesAndViews
        }
    }
}
