/*
 * Wraps the native ODBC driver manager. It lists data sources and installed drivers as tables and
 * lists, and checks the registry for DSN and driver entries in the view that matches the process
 * bitness. It also opens and closes connections, reads driver-manager info and turns fetched
 * result sets into FastTable objects. One shared environment handle is created when the class
 * initializes and set to ODBC 3 behavior. It is the parent of every connection handle, and each
 * connection handle is the parent of its statement handles. Handle allocation, disconnects and the
 * statement-to-connection map are serialized by locking on that environment handle, while the
 * listing and info helpers log and swallow errors and return what they gathered or a default
 * value.
 */
using System;
using System.Collections.Generic;
using System.Security;
using System.Text;
using System.Data;
using System.Diagnostics;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using Quest.FastData;
using Quest.Toad.NativeOdbc.OdbcTypes;
using Quest.Toad.Util;
using static Quest.Toad.NativeOdbc.OdbcAPI;

namespace Quest.Toad.NativeOdbc
{
    public static class OdbcDriverManager
    {

        private const string ODBC_INI_SUBKEY = @"SOFTWARE\ODBC\ODBC.INI";
        private const string ODBCINST_INI_SUBKEY = @"SOFTWARE\ODBC\ODBCINST.INI";

        private const string DATASOURCE_NAME = "DatasourceName";
        private const string DATASOURCE_DESC = "DriverName";

        private const string DRIVER_DESC = "DriverDescription";
        private const string DRIVER_ATTR = "DriverAttributes";

        private const short SQL_FETCH_NEXT = 1;
        private const short SQL_FETCH_FIRST = 2;

        public static string GetVersion()
        {
            string version = "";
            try
            {

                // The connection handle is never connected; it exists only as the handle argument
                // for SQLGetInfoW and is disposed when the using block ends.
                OdbcHandle handle = CreateConnectionHandle();
                using (handle)
                {

                    version = OdbcDriverManager.GetStringData(handle, OdbcAPI.GETINFOFLAGS.SQL_ODBC_VER);
                    Debug.WriteLine("DATA - " + version);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including handle allocation, is only logged, so callers get an
                // empty string rather than an exception.
                Debug.WriteLine("GetVersion() -" + ex.Message);
            }

            return version;
        }

        /// <summary>
        /// Returns a structured DataTable of all known DSNs that include the Datasource name and the Description of the datasource
        /// </summary>
        /// <returns></returns>
        public static DataTable GetUserDSNs()
        {
            DataTable dsnTable = new DataTable("User DSNs");
            dsnTable.Columns.Add(DATASOURCE_NAME, typeof(string));
            dsnTable.Columns.Add(DATASOURCE_DESC, typeof(string));

            RETURNCODE rc;

            try
            {

                // Fetch direction 2 (SQL_FETCH_FIRST) starts the enumeration at the first data
                // source, and every later call uses 1 (SQL_FETCH_NEXT). In ODBC, SQL_FETCH_FIRST
                // lists user and system DSNs together.
                short direction = SQL_FETCH_FIRST;

                // The loop ends on the first return code that is neither success nor
                // success-with-info, which is how the end of the list is reported; an error on the
                // very first call leaves the table empty.
                while (true)
                {

                    // Fresh buffers of 33 and 129 characters are made on each pass, and their
                    // capacities are passed as the buffer lengths.
                    StringBuilder sbDataSource = new StringBuilder(33);
                    StringBuilder sbDescription = new StringBuilder(129);
                    short lengthDataSource;
                    short lengthDescription;

                    //gets next DSN;start with Fetch direction in the List
                    rc = OdbcAPI.SQLDataSourcesW(OdbcDriverManager.GetEnvironmentHandle(), direction, sbDataSource, (short)sbDataSource.Capacity, out lengthDataSource, sbDescription, (short)sbDescription.Capacity, out lengthDescription);
                    // C/C++ definitaion of a return code in WinDef.h  #define SUCCEEDED(Status) ((Status) >= 0)
                    if ((short)rc != (int)RETURNCODE.SUCCESS && (rc != RETURNCODE.SUCCESS_WITH_INFO))
                        break;

                    //Add the  row to our DataTable
                    dsnTable.Rows.Add(new object[] { sbDataSource, sbDescription });

                    //continue with the next item in the list
                    direction = SQL_FETCH_NEXT;
                }

            }
            catch (Exception ex)
            {
                // An exception is only logged; rows added before it are still returned.
                Debug.WriteLine("GetUserDSNs -" + ex.Message);
            }
            return dsnTable;

        }
        
        /// <summary>
        /// Reduces GetUserDSNs to DSN names. A row is kept when there is no filter or the filter
        /// accepts its driver name. When the FilterOutOdbcDsns setting is on, it is also kept only
        /// if DsnSupportCurrentArchitecture finds its driver registered for this process's bitness.
        /// Example: with a filter that accepts only names containing "SQL", a DSN whose driver
        /// column reads "Text" is dropped before the registry is consulted.
        /// </summary>
        public static List<String> GetUserDsnList(Func<String, bool> driverFilter = null)
        {
            List<String> dsns = new List<string>();

            DataTable dsnTable = GetUserDSNs();
            foreach (DataRow dsnRow in dsnTable.Rows)
            {
                String dsn = dsnRow[DATASOURCE_NAME].ToString();
                String driver = dsnRow[DATASOURCE_DESC].ToString();
                
                if (driverFilter == null || driverFilter(driver) == true)
                {
                    if (!Global.Settings.FilterOutOdbcDsns || DsnSupportCurrentArchitecture(dsn))
                        dsns.Add(dsn);
                }
            }
            return dsns;
        }

        private static RegistryKey OpenLocalMachineBitnessSubKey(string name)
        {
            // Picks the 64-bit or 32-bit registry view to match the running process, so a 32-bit
            // process sees only 32-bit ODBC entries and a 64-bit process only 64-bit ones.
            // OpenSubKey returns null when the key is absent in that view.
            var baseKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitProcess ? RegistryView.Registry64 : RegistryView.Registry32);
            return baseKey.OpenSubKey(name);
        }

        /// <summary>
        /// Returns true if the dsn can be opened by a connection with the current bitness.
        /// It doesn't consider whether any driver files exist; that's considered elsewhere in the drivermanager logic.
        /// </summary>
        /// <param name="dsn"></param>
        /// <param name="searchInSystemDsn"></param>
        /// <returns></returns>
        private static bool DsnSupportCurrentArchitecture(String dsn, Boolean searchInSystemDsn = false)
        {
            // Get the Driver key
            String DSN_INI_SUBKEY = ODBC_INI_SUBKEY + @"\" + dsn;
            // The "ODBC Data Sources" key holds one value per DSN whose data is the driver's name,
            // while the DSN's own key holds the driver path in its Driver value.
            String DSN_LIST_SUBKEY = ODBC_INI_SUBKEY + @"\ODBC Data Sources";
            RegistryKey dsnKey = null;
            RegistryKey dsnListKey = null;
            

            // The first call looks in HKEY_CURRENT_USER for user DSNs. The retry with
            // searchInSystemDsn set to true looks in HKEY_LOCAL_MACHINE, in the process's bitness
            // view, for system DSNs.
            if (searchInSystemDsn)
            {
                dsnKey = OpenLocalMachineBitnessSubKey(DSN_INI_SUBKEY);
                dsnListKey = OpenLocalMachineBitnessSubKey(DSN_LIST_SUBKEY);
            }
            else
            {
                dsnKey = Registry.CurrentUser.OpenSubKey(DSN_INI_SUBKEY);
                dsnListKey = Registry.CurrentUser.OpenSubKey(DSN_LIST_SUBKEY);
            }
                    

            // A DSN missing from the user hive falls through to the system search. The system
            // search returns false instead of recursing, so recursion is at most one level deep.
            if (dsnKey == null)
                return searchInSystemDsn ? false : DsnSupportCurrentArchitecture(dsn, true);

            object objDriver = dsnKey.GetValue("Driver");
            object objDriverName = dsnListKey.GetValue(dsn);
            // Both values must be strings; any other shape is handled like a missing entry.
            if(objDriver == null || !(objDriver is string) || objDriverName == null || !(objDriverName is string))
                return searchInSystemDsn ? false : DsnSupportCurrentArchitecture(dsn, true);

            String driver = (String)objDriver;
            String driverName = (String)objDriverName;
            // Driver entries are read from ODBCINST.INI in the bitness view only, so a driver
            // installed just for the other architecture will not match.
            RegistryKey odbcinst = OpenLocalMachineBitnessSubKey(ODBCINST_INI_SUBKEY);
            // A driver subkey matches in either of two ways. Its name can equal the DSN's Driver
            // path or the driver name from the data-source list. Or its own Driver value can equal
            // the DSN's Driver path, ignoring case. Example: a Driver of C:\X\DRV.DLL matches a
            // subkey whose Driver value is c:\x\drv.dll.
            foreach(String subKeyName in odbcinst.GetSubKeyNames())
            {
                // Can match with the DriverName in the DSN_LIST
                if(subKeyName == driver || subKeyName == driverName)
                    return true;
                // Can also match with the Driver
                String driverKeyName = ODBCINST_INI_SUBKEY + @"\" + subKeyName;
                RegistryKey driverKey = OpenLocalMachineBitnessSubKey(driverKeyName);
                if (driverKey != null)
                {
                    object objDriverFromInstall = driverKey.GetValue("Driver");
                    if (objDriverFromInstall != null && objDriverFromInstall is string && string.Compare((string)objDriverFromInstall, driver, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                        return true;
                }
            }

            // Finding no match in the user hive still tries the system hive, since a DSN of the
            // same name may be registered there.
            return searchInSystemDsn ? false : DsnSupportCurrentArchitecture(dsn, true);
        }

        /// <summary>
        /// Compares against the filtered DSN list with case-sensitive ordinal equality. When
        /// FilterOutOdbcDsns is on, a DSN whose driver is registered only for the other bitness
        /// therefore reports false.
        /// </summary>
        public static Boolean DoesDsnExist(string dsn)
        {
            List<String> dsns = OdbcDriverManager.GetUserDsnList();
            foreach (String name in dsns)
            {
                if (name.Equals(dsn))
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns a structured DataTable of all Drivers
        /// </summary>
        /// <returns></returns>
        public static DataTable GetDrivers()
        {
            DataTable driversTable = new DataTable("ODBCDrivers");
            driversTable.Columns.Add(DRIVER_DESC, typeof(string));
            driversTable.Columns.Add(DRIVER_ATTR, typeof(string));

            try
            {
                RETURNCODE rc;
                short direction = SQL_FETCH_FIRST;
                // The buffer is 1028 bytes, which is 514 UTF-16 characters. The length passed is
                // the character length of this buffer, and the same buffer is reused for every driver.
                byte[] tmpAttribs = new byte[1024+4];
                // Lists drivers with SQLDriversW, first then next, as GetUserDSNs does; the first
                // return code other than success or success-with-info ends the loop.
                while (true)
                {
                    StringBuilder sbDriver = new StringBuilder(1028);
                    short lengthDriver;
                    short lengthAttribute;

                    // The environment handle is fetched on every pass, so one that has become
                    // invalid is recreated before the call.
                    OdbcHandle envHandle = OdbcDriverManager.GetEnvironmentHandle();
                    rc = OdbcAPI.SQLDriversW(envHandle, direction, sbDriver, (short)sbDriver.Capacity, out lengthDriver, tmpAttribs, (short)(tmpAttribs.Length / 2), out lengthAttribute);
                    OdbcDiagnostic.PrintDiagnosticInformation(envHandle, rc);

                    if ((short)rc != (int)RETURNCODE.SUCCESS && (rc != RETURNCODE.SUCCESS_WITH_INFO))
                        break;

                    // lengthAttribute counts characters. It is capped at one less than the
                    // 514-character buffer, then doubled to bytes. Example: a reported length of
                    // 40 decodes 80 bytes, while 600 is cut to 513 characters (1026 bytes).
                    String attribs = System.Text.Encoding.Unicode.GetString(tmpAttribs, 0, Math.Min((int)lengthAttribute, tmpAttribs.Length / 2 - 1) * 2);

                    // Example: decoded text "A=1\0B=2" splits into "A=1" and "B=2" and becomes
                    // "A=1;B=2"; a trailing null would leave a trailing ';'.
                    attribs = string.Join(";", attribs.Split('\0'));
                    // change unprintable null separators to standard separator

                    driversTable.Rows.Add(new object[] { sbDriver, attribs });

                    //continue with the next item in the list
                    direction = SQL_FETCH_NEXT;
                }

            }
            catch (Exception ex)
            {
                Debug.WriteLine("GetDrivers - " + ex.Message);
            }

            return driversTable;
        }


        /// <summary>
        /// Returns driver descriptions from GetDrivers in the order they were listed, keeping those
        /// the optional filter accepts; with no filter every driver is returned.
        /// </summary>
        public static List<String> GetDriverList(Func<String, bool> driverFilter  = null)
        {
            List<String> drivers = new List<string>();

            DataTable driversTable = GetDrivers();
            foreach(DataRow driverRow in driversTable.Rows)
            {
                String driver = driverRow[DRIVER_DESC].ToString();
                if (driverFilter == null || driverFilter(driver) == true)
                    drivers.Add(driver);

            }

            return drivers;
        }

        /// <summary>
        /// Will return true if the driver is registered 
        /// </summary>
        /// <param name="driverName"></param>
        /// <returns></returns>
        public static bool IsDriverInstalled(string driverName)
        {
            /* ODBC Driver settings can be registered under any bitness (not consistent).
             * A 32 bit program should only see the 32 bit version and a 64 bit program
             * should only see the 64 bit version. The registry call provides this information,
             * returning registry value only if it exists under the correct bitness.
             */
            var regEntryName = String.Format(@"{0}\{1}", @"SOFTWARE\ODBC\ODBCINST.INI", driverName);
            // Only the presence of the ODBCINST.INI subkey in this process's bitness view is
            // tested; nothing inside the key is read.
            var driverRegistryEntry = OpenLocalMachineBitnessSubKey(regEntryName);

            return driverRegistryEntry != null;
        }

        /// <summary>
        /// Finds the longest descriptive driver name that contains the prefix, and
        /// matches the filtering criteria. 
        ///
        /// This is likely the "best" driver. No testing was performed to verify
        /// this is the "best" driver, just the newest version.
        /// </summary>
        /// <param name="filterExpression"></param>
        /// <returns></returns>
        private static string GetBestDriverInstalledFiltered(string filterExpression)
        {
            // Runs the DataTable filter over GetDrivers and keeps the longest DriverDescription.
            // On a tie the earlier row wins, because only a strictly longer name replaces it.
            // Example: "X Driver" (8 characters) and "X Driver 17" (11 characters) yield the
            // latter. No match leaves the empty string.
            string result = string.Empty;

            DataTable drivers = OdbcDriverManager.GetDrivers();            
            // Select gives an empty array when nothing matches, so the loop then does not run.
            DataRow[] filteredRows = drivers.Select(filterExpression);

            if (filteredRows != null)
            {
                int maxLength = 0;
                foreach (DataRow driverRow in filteredRows)
                {
                    String driver = driverRow[DRIVER_DESC].ToString();
                    if (driver.Length > maxLength)
                    {
                        maxLength = driver.Length;
                        result = driver;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Example: O'X becomes O''X. A null value passes through and then concatenates into the
        /// filter as empty text.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            // a quote would end the string literal of the filter expression
            return value == null ? null : value.Replace("'", "''");
        }

        public static string GetBestDriverInstalled(string driverNamePrefix)
        {
            // The '%' on both sides matches the prefix anywhere in the description, not only at
            // its start.
            string filterExpression = "DriverDescription LIKE '%" + EscapeFilterValue(driverNamePrefix) + "%'";
            return GetBestDriverInstalledFiltered(filterExpression);
        }

        public static string GetBestDriverInstalled(string driverNamePrefix, string fileExtension)
        {
            // Defaults to the non-strict search, which falls back to the prefix-only match.
            return GetBestDriverInstalled(driverNamePrefix, fileExtension, false);
        }

        public static string GetBestDriverInstalled(string driverNamePrefix, string fileExtension, bool strictSearch)
        {
            // Both LIKE clauses must hold, so a description has to contain the prefix and also
            // satisfy the clause built around the extension.
            string filterExpression = "DriverDescription LIKE '%" + EscapeFilterValue(driverNamePrefix) + "%' AND DriverDescription LIKE '%*" + EscapeFilterValue(fileExtension) + "%'";
            string result = GetBestDriverInstalledFiltered(filterExpression);
            // Without strictSearch, an empty result is retried with the prefix alone; with
            // strictSearch the empty string is returned.
            if (!strictSearch && string.IsNullOrEmpty(result))
                result = GetBestDriverInstalled(driverNamePrefix);
            return result;
        }

        #region Create a DataSource
        /// <summary>
        /// Create a Data Source Configuration
        /// </summary>
        /// <param name="driver"></param>
        /// <param name="attributes"></param>
        /// <param name="flags"></param>
        /// <returns></returns>
        public static bool CreateDataSource(string driver, string attributes, CONFIG_DATA_SOURCE_REQUEST_FLAGS flags)
        {
            // The parent window is IntPtr.Zero, so no owner window is supplied; driver and
            // attributes are passed through unchanged and the API's boolean is returned as is.
            bool success = OdbcAPI.SQLConfigDataSourceW(IntPtr.Zero, flags, driver, attributes);
  
            return success;
        }
        #endregion

        #region Data Retrieval Methods
        /// <summary>
        /// Reads the pending result set on a statement handle into a FastTable. Columns are
        /// described and bound first, then rows are fetched until the driver stops returning
        /// success. The cursor is closed at the end whether or not there were columns, so the
        /// statement can be used again.
        /// </summary>
        internal static FastTable ObtainResultSet(NativeOdbcConnection conn, OdbcHandle statementHandle, string tableName)
        {
            FastTable result = new FastTable();
            result.TableName = tableName;
            short iCols;
            // When the column count is zero, the method skips straight to closing the cursor and
            // returns an empty table named tableName.
            RETURNCODE rc = OdbcAPI.SQLNumResultCols(statementHandle, out iCols);
            if (iCols > 0)
            {
                // ODBC column numbers start at 1, so the loop runs from 1 through iCols inclusive.
                short i = 1;
                ColumnDescriptorCollection columnDescriptors = new ColumnDescriptorCollection();

                do
                {
                    //Get the column attributes
                    StringBuilder sbColName = new StringBuilder(1000);

                    short iColNameLen = 0;
                    SQL_DATA_TYPES SQLType;
                    int sizeCol;
                    short decDigit;
                    short nullable;

                    RETURNCODE rcDescribeColSuccessCheck = OdbcAPI.SQLDescribeColW(                       statementHandle,
                                                                                        i,
                                                                                        sbColName,
                                                                                        (short)(sbColName.Capacity),
                                                                                        out iColNameLen,
                                                                                        out SQLType,
                                                                                        out sizeCol,
                                                                                        out decDigit,
                                                                                        out nullable);

                    // A column that cannot be described is skipped entirely: it gets neither a
                    // FastTable column nor a descriptor, so each row then carries one value fewer.
                    if ((short)rcDescribeColSuccessCheck == (short)RETURNCODE.SUCCESS ||
                        rcDescribeColSuccessCheck == RETURNCODE.SUCCESS_WITH_INFO)
                    {

                        FastColumn curCol = result.Columns.Add(sbColName.ToString());
                        UnManagedColumnDescriptor curColDesc = columnDescriptors.Add(conn, statementHandle, i, sbColName.ToString(), SQLType, sizeCol, decDigit, nullable, null, false, 1);



                        // Binding must happen before the fetch loop below, because SQLFetch writes
                        // each row into the buffers bound here.
                        curColDesc.BindColumn(statementHandle);

                        // The FastTable column takes the .NET type the descriptor chose, and that
                        // same type decides how row values are read below.
                        curCol.DataType = curColDesc.NativeDataType;


                    }

                    i++;
                } while (i <= iCols);

                //parseRows here
                List<Object> columnValues = new List<Object>();
                RETURNCODE rc2;
                do
                {
                    // Each successful SQLFetch refills the bound buffers with the next row; the
                    // first other code, such as end of data, ends the loop.
                    rc2 = OdbcAPI.SQLFetch(statementHandle);
                    if ((short)rc2 == (short)RETURNCODE.SUCCESS ||
                       rc2 == RETURNCODE.SUCCESS_WITH_INFO)
                    {
                        // One list is cleared and reused for every row; ToArray gives each row its
                        // own array.
                        columnValues.Clear();
                        foreach (UnManagedColumnDescriptor curCol in columnDescriptors.Columns.Values)
                        {
                            // Only Int32 and Int16 columns are read as numbers; every other type,
                            // including Int64, Decimal and DateTime, is read from the buffer as a
                            // string.
                            if (curCol.NativeDataType.Equals(typeof(Int32)))
                                columnValues.Add(curCol.GetBufferDataAsInt32(1));
                            else if (curCol.NativeDataType.Equals(typeof(Int16)))
                                columnValues.Add(curCol.GetBufferDataAsInt16(1));
                            else
                                columnValues.Add(curCol.GetBufferDataAsString(1));
                        }

                        result.AddRowAccepted(columnValues.ToArray());
                    }

                } while ((short)rc2 == (short)RETURNCODE.SUCCESS || rc2 == RETURNCODE.SUCCESS_WITH_INFO);

                // Descriptors are disposed only after all rows are read, since their bound buffers
                // are in use until then.
                columnDescriptors.Dispose();

            }

            OdbcAPI.SQLCloseCursor(statementHandle);

            return result;
        }
        #endregion



        /// <summary>
        /// Static initializers run in textual order, so this handle exists before
        /// handleConnectionDictionary below; GetEnvironmentHandle sees null here and creates it.
        /// </summary>
        static OdbcHandle _envHandle = GetEnvironmentHandle();

        #region HandleManagement

        internal static OdbcHandle GetEnvironmentHandle()
        {


            // Recreates the shared handle when it is null or invalid. The ODBC version attribute
            // is set right after allocation because ODBC requires it on an environment before
            // connection handles are allocated from it.
            if (_envHandle == null || _envHandle.IsInvalid)
            {
                _envHandle = CreateEnvironmentHandle();

                RETURNCODE rc = OdbcAPI.SQLSetEnvAttr(_envHandle, (int)ENV_ATTR.SQL_ATTR_ODBC_VERSION, new IntPtr((int)SQL_VALUES.SQL_OV_ODBC3), (int)SQL_VALUES.SQL_IS_INTEGER); 
                OdbcDiagnostic.PrintDiagnosticInformation(_envHandle, rc);

            }

            return _envHandle;

        }

        /// <summary>
        /// Allocates a new environment handle with no parent. Unlike GetEnvironmentHandle, it
        /// neither stores the handle nor sets the ODBC version.
        /// </summary>
        internal static OdbcHandle CreateEnvironmentHandle()
        {
            OdbcHandle handle;
            handle = new OdbcHandle(HANDLETYPE.ENV);
            IntPtr temp;
            RETURNCODE rc = OdbcAPI.SQLAllocHandle(HANDLETYPE.ENV, IntPtr.Zero, out temp);
            handle.WrapHandle(temp);
            OdbcDiagnostic.PrintDiagnosticInformation(handle, rc);

            Debug.WriteLine("OdbcHandle - CreateHandle(" + handle.Handle.ToString() + "/" + handle.HandleType.ToString() + ") ThreadId:" + System.Threading.Thread.CurrentThread.ManagedThreadId);


            return handle;
        }

        internal static OdbcHandle CreateConnectionHandle()
        {
            // Allocation is serialized by locking on the current environment handle object, the
            // same lock used for statement allocation, the handle map and disconnects.
            lock (_envHandle)
            {
                OdbcHandle handle;
                handle = new OdbcHandle(HANDLETYPE.DBC);
                // The parent comes from GetEnvironmentHandle, so it may be a newly created
                // environment if the previous one had become invalid.
                OdbcHandle parentHandle = OdbcDriverManager.GetEnvironmentHandle();
                IntPtr temp;
                RETURNCODE rc = OdbcAPI.SQLAllocHandle(HANDLETYPE.DBC, parentHandle.Handle, out temp);
                handle.WrapHandle(temp);
                OdbcDiagnostic.PrintDiagnosticInformation(handle, rc);

                Debug.WriteLine("OdbcHandle - CreateHandle(" + handle.Handle.ToString() + "/" + handle.HandleType.ToString() + ") ParentHandle(" + parentHandle.Handle.ToString()+ ")  ThreadId:" + System.Threading.Thread.CurrentThread.ManagedThreadId);


                return handle;
            }

        }

        /// <summary>
        /// Maps each statement handle to the connection it was allocated from. Entries are added in
        /// CreateStatementHandle and removed in ReliaseHandle, and every access holds the
        /// environment-handle lock.
        /// </summary>
        private static Dictionary<OdbcHandle, NativeOdbcConnection> handleConnectionDictionary = new Dictionary<OdbcHandle, NativeOdbcConnection>();
        /// <summary>
        /// Returns null when the handle was never registered or has already been released.
        /// </summary>
        internal static NativeOdbcConnection GetConnectionForHandle(OdbcHandle stmtHandle)
        {
            lock (_envHandle)
            {
                if (OdbcDriverManager.handleConnectionDictionary.ContainsKey(stmtHandle))
                {
                    return OdbcDriverManager.handleConnectionDictionary[stmtHandle];
                }

            }
            return null;
        }

        /// <summary>
        /// Only drops the map entry; the native statement handle is not freed here. Unknown handles
        /// are ignored.
        /// </summary>
        internal static void ReliaseHandle(OdbcHandle stmtHandle) 
        { 
            lock (_envHandle)
            {
                if (OdbcDriverManager.handleConnectionDictionary.ContainsKey(stmtHandle))
                {
                    OdbcDriverManager.handleConnectionDictionary.Remove(stmtHandle);
                }
            }
        }

        internal static OdbcHandle CreateStatementHandle(NativeOdbcConnection connection)
        {
            lock (_envHandle)
            {
                // A connection whose handle reports invalid cannot own statements, so allocation
                // stops with an exception before ODBC is called.
                OdbcHandle connectionHandle = connection.ConnectionHandle as OdbcHandle;
                if (connectionHandle.IsInvalid)
                    throw new NativeOdbcException("Connection handle is invalid.  Can not continue.");

                OdbcHandle statementHandle;
                statementHandle = new OdbcHandle(HANDLETYPE.STMT);
                IntPtr temp;
                RETURNCODE rc = OdbcAPI.SQLAllocHandle(HANDLETYPE.STMT, connectionHandle.Handle, out temp);
                statementHandle.WrapHandle(temp);

                // The map entry lets GetConnectionForHandle find the owning connection from the
                // statement handle later.
                handleConnectionDictionary.Add(statementHandle, connection);

                // Diagnostics are read from the connection handle, the input handle of the
                // allocation, which is where ODBC records a failed statement allocation.
                OdbcDiagnostic.PrintDiagnosticInformation(connectionHandle, rc);

                Debug.WriteLine("OdbcHandle - CreateHandle(" + statementHandle.Handle.ToString() + "/" + statementHandle.HandleType.ToString() + ") ParentHandle(" + connectionHandle.Handle.ToString() + ")  ThreadId:" + System.Threading.Thread.CurrentThread.ManagedThreadId);

                return statementHandle;
            }
        }
        #endregion

        #region Connection Methods

        /// <summary>
        /// A null user name or password becomes an empty string so its length can be passed; all
        /// lengths are character counts. Success-with-info counts as connected.
        /// </summary>
        public static bool PerformDSNConnection(OdbcHandle connectionHandle, string DSN, string username, string password)
        {
            if (username == null)
                username = "";
            if (password == null)
                password = "";

            RETURNCODE connectionReturnCode = OdbcAPI.SQLConnectW(connectionHandle, DSN, (short)DSN.Length, username, (short)username.Length, password, (short)password.Length);
            OdbcDiagnostic.PrintDiagnosticInformation(connectionHandle, connectionReturnCode);

            return (connectionReturnCode.Equals(RETURNCODE.SUCCESS) || (connectionReturnCode.Equals(RETURNCODE.SUCCESS_WITH_INFO)));

        }

        /// <summary>
        /// On .NET Framework, HandleProcessCorruptedStateExceptions together with SecurityCritical
        /// lets the catch below see an AccessViolationException raised inside the native connect
        /// call.
        /// </summary>
        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        public static bool PerformConnectionWithCompletionMode(OdbcHandle connectionHandle, IntPtr parentWindowHandle, string connectionStringIn, DRIVER_COMPLETION_MODES completionMode)
        {
            StringBuilder connectStrOut = new StringBuilder(1024);

            short connectStrOutCountLen;
            RETURNCODE connectionReturnCode;
            try
            {
                // SQL_NTS tells ODBC the input connection string is null-terminated. The
                // 1024-character output buffer receives the completed connection string, which
                // this method does not return.
                connectionReturnCode = OdbcAPI.SQLDriverConnectW(connectionHandle, parentWindowHandle, connectionStringIn, (short)(SQL_VALUES.SQL_NTS), connectStrOut, (short)connectStrOut.Capacity, out connectStrOutCountLen, completionMode);
            }
            catch (AccessViolationException ex)
            {
                Debug.WriteLine("Exception while connecting: Access violation: " +ex.Message);
                throw new Exceptions.DatabaseException(ex.Message, (Db.IConnection)null, ex);
            }

            // Diagnostics may throw. An architecture mismatch becomes a DatabaseException carrying
            // the exception's title, the code "12" and the inner exception; any other exception is
            // wrapped with its message only.
            try
            {
                OdbcDiagnostic.PrintDiagnosticInformation(connectionHandle, connectionReturnCode);
            }
            catch (NativeODBCArchitectureMismatchException ex)
            {
                Debug.WriteLine("Exception while connecting: Architecture Mismatch" + ex.Message);
                throw new Exceptions.DatabaseException(ex.MessageTitle, "12", (Db.IConnection)null, ex);
            }
            catch (Exception ex)
            {
                Debug.WriteLine("Exception while connecting: " + ex.Message);
                throw new Exceptions.DatabaseException(ex.Message, (Db.IConnection)null);                
            }

            // Reached only when diagnostics did not throw; success and success-with-info both
            // count as connected.
            return (connectionReturnCode.Equals(RETURNCODE.SUCCESS) || (connectionReturnCode.Equals(RETURNCODE.SUCCESS_WITH_INFO)));
            
        }

        public static bool PerformDisconnect(OdbcHandle connectionHandle)
        {
            RETURNCODE rc;

            // Disconnect runs under the environment-handle lock, so it cannot interleave with
            // handle allocation or map access.
            lock (_envHandle)
            {
                Debug.WriteLine("Closing Connection [" + connectionHandle.Handle + "]");
                rc = OdbcAPI.SQLDisconnect(connectionHandle);
                OdbcDiagnostic.PrintDiagnosticInformation(connectionHandle, rc);
            }

            return (rc.Equals(RETURNCODE.SUCCESS) || (rc.Equals(RETURNCODE.SUCCESS_WITH_INFO)));
        }


        #endregion


        #region Environment Retrieval
        /// <summary>
        /// Null and invalid handles are treated alike as unusable.
        /// </summary>
        private static bool CheckHandle(OdbcHandle handle)
        {
            if (handle == null || handle.IsInvalid)
                return false;
            return true;
        }
        /// <summary>
        /// Reads a 2-byte info value into a raw buffer and converts it with BitConverter in machine
        /// byte order; the returned length is not used. An unusable handle or a NativeOdbcException
        /// yields 0, which looks the same as a real zero, while other exceptions propagate.
        /// </summary>
        internal static UInt16 GetUInt16Data(OdbcHandle connectionHandle, GETINFOFLAGS flag)
        {
            try
            {
                if (CheckHandle(connectionHandle))
                {
                    byte[] res = new byte[2];
                    Int16 realBuffer = 0;
                    RETURNCODE rc = OdbcAPI.SQLGetInfoW(connectionHandle, flag, res, 2, ref realBuffer);
                    OdbcDiagnostic.PrintDiagnosticInformation(connectionHandle, rc);

                    Debug.WriteLine("SQLGetInfo - " + rc.ToString());
                    return BitConverter.ToUInt16(res, 0);
                }
                return 0;
            }
            catch (NativeOdbcException ex)
            {
                Debug.WriteLine("Exception pulling Int16 Data" + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Same pattern as GetUInt16Data, with a 4-byte buffer and a 32-bit result.
        /// </summary>
        internal static UInt32 GetUInt32Data(OdbcHandle connectionHandle, GETINFOFLAGS flag)
        {
            try
            {
                if (CheckHandle(connectionHandle))
                {
                    byte[] res = new byte[4];
                    Int16 realBuffer = 0;
                    RETURNCODE rc = OdbcAPI.SQLGetInfoW(connectionHandle, flag, res, 4, ref realBuffer);
                    OdbcDiagnostic.PrintDiagnosticInformation(connectionHandle, rc);

                    Debug.WriteLine("SQLGetInfo - " + rc.ToString());
                    return BitConverter.ToUInt32(res, 0);
                }
                return 0;
            }
            catch (NativeOdbcException ex)
            {
                Debug.WriteLine("Exception pulling Int32 Data" + ex.Message);
                return 0;
            }
        }

        /// <summary>
        /// Starts with a 15000-byte buffer and repeats the call with a buffer of the reported
        /// length whenever the value is longer. It then decodes exactly the reported number of
        /// bytes as UTF-16. Example: a reported length of 10 bytes decodes 5 characters.
        /// </summary>
        internal static String GetStringData(OdbcHandle connectionHandle, GETINFOFLAGS flag)
        {

            String returnData = string.Empty;
            try
            {
                if (CheckHandle(connectionHandle))
                {
                    Int16 maxBuffer = 15000;
                    byte[] res = null;
                    Int16 realBuffer = 0;
                    while (true)
                    {
                        res = new byte[maxBuffer];
                        RETURNCODE rc = OdbcAPI.SQLGetInfoW(connectionHandle, flag, res, maxBuffer, ref realBuffer);
                        OdbcDiagnostic.PrintDiagnosticInformation(connectionHandle, rc);
                        // realBuffer is the full byte length the value needs; once that fits in
                        // the buffer, the data read is complete.
                        if (realBuffer <= maxBuffer)
                            break;

                        maxBuffer = realBuffer;

                    }
                    returnData = System.Text.Encoding.Unicode.GetString(res, 0, realBuffer);
                }

            }
            catch (NativeOdbcException ex)
            {
                Debug.WriteLine("Exception pulling String Data" + ex.Message);
            }

            return returnData;
        }

        

        #endregion

        #region DataTypes
        /// <summary>
        /// Chooses the C type for fetching a column of the given SQL type. Decimal, numeric,
        /// interval, timestamp-with-zone and unlisted types come back as narrow character text.
        /// Binary, large-object and UDT types come back as raw bytes, and the wide character types
        /// as SQL_C_WCHAR.
        /// </summary>
        internal static SQL_C_DATA_TYPES ConvertSqlToCDatatype(SQL_DATA_TYPES datatype)
        {

            switch (datatype)
            {
                case SQL_DATA_TYPES.SQL_BIT:
                    return SQL_C_DATA_TYPES.SQL_C_BIT;
                case SQL_DATA_TYPES.SQL_BIGINT:
                    return SQL_C_DATA_TYPES.SQL_C_SBIGINT;
                case SQL_DATA_TYPES.SQL_CHAR:
                    return SQL_C_DATA_TYPES.SQL_C_CHAR;
                case SQL_DATA_TYPES.SQL_DATETIME:
                    return SQL_C_DATA_TYPES.SQL_C_DATE;
                case SQL_DATA_TYPES.SQL_DECIMAL:
                    return SQL_C_DATA_TYPES.SQL_C_CHAR;
                case SQL_DATA_TYPES.SQL_DOUBLE:
                    return SQL_C_DATA_TYPES.SQL_C_DOUBLE;
                case SQL_DATA_TYPES.SQL_FLOAT:
                    return SQL_C_DATA_TYPES.SQL_C_FLOAT;
                case SQL_DATA_TYPES.SQL_INTEGER:
                    return SQL_C_DATA_TYPES.SQL_C_LONG;
                case SQL_DATA_TYPES.SQL_INTERVAL_DAY:
                case SQL_DATA_TYPES.SQL_INTERVAL_DAY_TO_HOUR:
                case SQL_DATA_TYPES.SQL_INTERVAL_DAY_TO_MINUTE:
                case SQL_DATA_TYPES.SQL_INTERVAL_DAY_TO_SECOND:
                case SQL_DATA_TYPES.SQL_INTERVAL_HOUR:
                case SQL_DATA_TYPES.SQL_INTERVAL_HOUR_TO_MINUTE:
                case SQL_DATA_TYPES.SQL_INTERVAL_HOUR_TO_SECOND:
                case SQL_DATA_TYPES.SQL_INTERVAL_MINUTE:
                case SQL_DATA_TYPES.SQL_INTERVAL_MINUTE_TO_SECOND:
                case SQL_DATA_TYPES.SQL_INTERVAL_MONTH:
                case SQL_DATA_TYPES.SQL_INTERVAL_YEAR:
                case SQL_DATA_TYPES.SQL_INTERVAL_YEAR_TO_MONTH:
                    return SQL_C_DATA_TYPES.SQL_C_CHAR;
                case SQL_DATA_TYPES.SQL_LONGVARBINARY:
                case SQL_DATA_TYPES.SQL_VARBINARY:
                case SQL_DATA_TYPES.SQL_BINARY:
                case SQL_DATA_TYPES.SQL_SS_UDT:
                case SQL_DATA_TYPES.SQL_BLOB:
                case SQL_DATA_TYPES.SQL_CLOB:
                case SQL_DATA_TYPES.SQL_INFX_UDT_BLOB:
                case SQL_DATA_TYPES.SQL_INFX_UDT_CLOB:
                    return SQL_C_DATA_TYPES.SQL_C_BINARY;
                case SQL_DATA_TYPES.SQL_LONGVARCHAR:
                case SQL_DATA_TYPES.SQL_VARCHAR:
                    return SQL_C_DATA_TYPES.SQL_C_CHAR;
                case SQL_DATA_TYPES.SQL_NUMERIC:
                    return SQL_C_DATA_TYPES.SQL_C_CHAR;
                case SQL_DATA_TYPES.SQL_REAL:
                    return SQL_C_DATA_TYPES.SQL_C_FLOAT;
                case SQL_DATA_TYPES.SQL_SMALLINT:
                    return SQL_C_DATA_TYPES.SQL_C_SHORT;
                case SQL_DATA_TYPES.SQL_TIME:
                    return SQL_C_DATA_TYPES.SQL_C_TIME;
                case SQL_DATA_TYPES.SQL_TIMESTAMP:
                    return SQL_C_DATA_TYPES.SQL_C_TIMESTAMP;
                case SQL_DATA_TYPES.SQL_TINYINT:
                    return SQL_C_DATA_TYPES.SQL_C_TINYINT;
                case SQL_DATA_TYPES.SQL_TYPE_DATE:
                    return SQL_C_DATA_TYPES.SQL_C_TYPE_DATE;
                case SQL_DATA_TYPES.SQL_TYPE_TIME:
                    return SQL_C_DATA_TYPES.SQL_C_TYPE_TIME;
                case SQL_DATA_TYPES.SQL_TYPE_TIMESTAMP:
                    return SQL_C_DATA_TYPES.SQL_C_TYPE_TIMESTAMP;
                case SQL_DATA_TYPES.SQL_WCHAR:
                case SQL_DATA_TYPES.SQL_WLONGVARCHAR:
                case SQL_DATA_TYPES.SQL_WVARCHAR:
                case SQL_DATA_TYPES.SQL_DBCLOB:
                    return SQL_C_DATA_TYPES.SQL_C_WCHAR;
                case SQL_DATA_TYPES.SQL_TIMESTAMPTZ:
                    return SQL_C_DATA_TYPES.SQL_C_CHAR;
                default:
                    return SQL_C_DATA_TYPES.SQL_C_CHAR;
            }
        }

        /// <summary>
        /// Chooses the .NET type reported for an SQL type. Intervals, GUIDs, timestamps with time
        /// zone and anything unlisted map to string. SQL_INTERVAL_SECOND appears here but not in
        /// ConvertSqlToCDatatype, where the default gives SQL_C_CHAR, so the two mappings still
        /// agree on text.
        /// </summary>
        internal static Type ConvertSqlToNativeDatatype(SQL_DATA_TYPES datatype)
        {
            // The unknown type is handled before the switch; the default branch would return the
            // same string type.
            if (datatype == SQL_DATA_TYPES.SQL_UNKNOWN_TYPE)
                return typeof(System.String);

    
            switch (datatype)
            {
                case SQL_DATA_TYPES.SQL_BIGINT:
                    return typeof(Int64);

                case SQL_DATA_TYPES.SQL_CHAR:
                case SQL_DATA_TYPES.SQL_VARCHAR:
                case SQL_DATA_TYPES.SQL_LONGVARCHAR:
                    return typeof(System.String);

                case SQL_DATA_TYPES.SQL_DECIMAL:
                case SQL_DATA_TYPES.SQL_NUMERIC:
                    return typeof(Decimal);
                case SQL_DATA_TYPES.SQL_TIMESTAMP:
                case SQL_DATA_TYPES.SQL_TYPE_TIMESTAMP:
                    return typeof(DateTime);

                case SQL_DATA_TYPES.SQL_DOUBLE:
                    return typeof(Double);
                case SQL_DATA_TYPES.SQL_FLOAT:
                case SQL_DATA_TYPES.SQL_REAL:
                    return typeof(Single);

                case SQL_DATA_TYPES.SQL_INTEGER:
                    return typeof(Int32);

                case SQL_DATA_TYPES.SQL_DATETIME:
                case SQL_DATA_TYPES.SQL_TYPE_DATE:
                    return typeof(OdbcDate);


                case SQL_DATA_TYPES.SQL_TIME:
                case SQL_DATA_TYPES.SQL_TYPE_TIME:
                    return typeof(OdbcTime);

                case SQL_DATA_TYPES.SQL_SMALLINT:
                    return typeof(Int16);

                case SQL_DATA_TYPES.SQL_WCHAR:
                case SQL_DATA_TYPES.SQL_WVARCHAR:
                case SQL_DATA_TYPES.SQL_WLONGVARCHAR:
                case SQL_DATA_TYPES.SQL_GUID:
                    //  GUID manages resulting into "datatype type not supported" message:
                    //  http://msdn.microsoft.com/en-us/library/windows/desktop/ms714556%28v=vs.85%29.aspx
                    //  http://msdn.microsoft.com/en-us/library/windows/desktop/ms711099%28v=vs.85%29.aspx
                    return typeof(System.String);

                case SQL_DATA_TYPES.SQL_TINYINT:
                    return typeof(Byte);

                case SQL_DATA_TYPES.SQL_BIT:
                    return typeof(bool);

                case SQL_DATA_TYPES.SQL_BINARY:
                case SQL_DATA_TYPES.SQL_VARBINARY:
                case SQL_DATA_TYPES.SQL_LONGVARBINARY:
                case SQL_DATA_TYPES.SQL_SS_UDT:
                case SQL_DATA_TYPES.SQL_BLOB:
                case SQL_DATA_TYPES.SQL_CLOB:
                case SQL_DATA_TYPES.SQL_INFX_UDT_BLOB:
                case SQL_DATA_TYPES.SQL_INFX_UDT_CLOB:
                    return typeof(byte[]);

                case SQL_DATA_TYPES.SQL_INTERVAL_YEAR:
                case SQL_DATA_TYPES.SQL_INTERVAL_MONTH:
                case SQL_DATA_TYPES.SQL_INTERVAL_DAY:
                case SQL_DATA_TYPES.SQL_INTERVAL_HOUR:
                case SQL_DATA_TYPES.SQL_INTERVAL_MINUTE:
                case SQL_DATA_TYPES.SQL_INTERVAL_SECOND:
                case SQL_DATA_TYPES.SQL_INTERVAL_YEAR_TO_MONTH:
                case SQL_DATA_TYPES.SQL_INTERVAL_DAY_TO_HOUR:
                case SQL_DATA_TYPES.SQL_INTERVAL_DAY_TO_MINUTE:
                case SQL_DATA_TYPES.SQL_INTERVAL_DAY_TO_SECOND:
                case SQL_DATA_TYPES.SQL_INTERVAL_HOUR_TO_MINUTE:
                case SQL_DATA_TYPES.SQL_INTERVAL_HOUR_TO_SECOND:
                case SQL_DATA_TYPES.SQL_INTERVAL_MINUTE_TO_SECOND:
                    //no hour:second equivalent..if we hit one then we need to massage it. (look at the C# TimeSpan to find our equivalent)
                    //as an example 15:47 should be returned as 00:15:47.000.  We cannot return it as time because time datatypes
                    //"over format" the value to be returned, and add the days, breaking the value.
                    return typeof(string);

                case SQL_DATA_TYPES.SQL_TIMESTAMPTZ:
                    return typeof(string);

                default:
                    return typeof(string);
            }
        }
        #endregion
    }

}
