using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Data.Odbc;
using System.Drawing;
using System.Security;
using Quest.Toad.Db;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.NativeOdbc;
using Quest.Toad.Util;
using Quest.FastData;

namespace Quest.Toad.Odbc
{
    /// <summary>
    /// Wrapper for ODBC driver schema information.
    /// In addition to delegating to the .NET ODBC provider's Schema operations,
    /// a number of schemae are simulated to complete the list.
    /// </summary>
    /// <remarks>
    /// Because the .NET ODBC provider is based on an ADO.NET collection,
    /// it has a minimum set that is supported for all compliant ODBC drivers.
    /// OdbcMetaData uses information from the 
    /// <link>http://msdn.microsoft.com/library/default.asp?url=/library/en-us/dnodbc/html/odbchowapifunckind.asp</link>
    /// to fill in missing metadata.  Most of missing info is lower fidelity datatype support.
    /// </remarks>
    /// <seealso cref="System.Data.Odbc.OdbcConnection.GetSchema()"/>
    public sealed class OdbcMetaData
    {
        // Odbc .NET Schema Collection names.
        private const string MetaDataCollections = "MetaDataCollections";
        private const string DataSourceInformation = "DataSourceInformation";
        private const string DataTypes = "DataTypes";
        private const string Restrictions = "Restrictions";
        private const string ReservedWords = "ReservedWords";

        // 'Table' column names.
        private const string MetaDataAvailability = "MetaDataAvailability";
        private const string MetaDataTypeCol = "MetaDataType";
        private const string AvailableCol = "Available";
        private const string DetailsCol = "Details";

        // For Meta Data Cache
        private static readonly Dictionary<string, OdbcMetaData> MetaDataCache = new Dictionary<string, OdbcMetaData>();
        // Sorted List of data types for various DD Systems
        private static readonly EasyList<string> BasicOdbcDataTypes = new EasyList<string>();
        private static readonly SortedDictionary<string, EasyList<string>> DataTypeSupport = new SortedDictionary<string, EasyList<string>>(StringComparer.CurrentCultureIgnoreCase);

        /// <summary>
        /// Build the map of ODBC Data Types for specific driver names (from SqlGetInfo, or Driver name).
        /// </summary>
        static OdbcMetaData()
        {
            // Build a Master list of all commonly used Data Types
            BasicOdbcDataTypes.Add("BIGINT");
            BasicOdbcDataTypes.Add("BINARY");
            BasicOdbcDataTypes.Add("BIT");
            BasicOdbcDataTypes.Add("CHAR");
            BasicOdbcDataTypes.Add("CHARACTER");
            BasicOdbcDataTypes.Add("DATE");
            BasicOdbcDataTypes.Add("DATETIME");
            BasicOdbcDataTypes.Add("DEC");
            BasicOdbcDataTypes.Add("DECIMAL");
            BasicOdbcDataTypes.Add("DOUBLE");
            BasicOdbcDataTypes.Add("IMAGE");
            BasicOdbcDataTypes.Add("INT");
            BasicOdbcDataTypes.Add("INTEGER");
            BasicOdbcDataTypes.Add("NCHAR");
            BasicOdbcDataTypes.Add("NTEXT");
            BasicOdbcDataTypes.Add("NUMERIC");
            BasicOdbcDataTypes.Add("NVARCHAR");
            BasicOdbcDataTypes.Add("REAL");
            BasicOdbcDataTypes.Add("SMALLDATETIME");
            BasicOdbcDataTypes.Add("SMALLINT");
            BasicOdbcDataTypes.Add("TEXT");
            BasicOdbcDataTypes.Add("TIME");
            BasicOdbcDataTypes.Add("TIMESTAMP");
            BasicOdbcDataTypes.Add("TINYINT");
            BasicOdbcDataTypes.Add("UNIQUEIDENTIFIER");
            BasicOdbcDataTypes.Add("VARBINARY");
            BasicOdbcDataTypes.Add("VARCHAR");

            //EXCEL: Exact value: Microsoft Excel Driver (*.xls)
            //EXCEL: ODBC Escape: EXCEL
            EasyList<string> excelList = new EasyList<string>(BasicOdbcDataTypes);
            excelList.Remove("BIGINT");
            excelList.Remove("DEC");
            excelList.Remove("DECIMAL");
            excelList.Remove("DOUBLE");
            excelList.Remove("IMAGE");
            excelList.Remove("NCHAR");
            excelList.Remove("NTEXT");
            excelList.Remove("NVARCHAR");
            excelList.Remove("SMALLDATETIME");
            excelList.Remove("TINYINT");
            excelList.Remove("UNIQUEIDENTIFIER");
            DataTypeSupport.Add("EXCEL", excelList);

            //MYSQL: Exact value: MySQL 4.01.0500
            //MYSQL: Exact value: MySQL 4.01.2300 [Max Db]
            //MYSQL: Exact value: MySQL 5.00.1500 [Community]
            //MYSQL: ODBC Escape: MySQL
            //Anecdote: ODBC Alias: MyODBC, MyODBC Instance
            EasyList<string> MySqlList = new EasyList<string>(BasicOdbcDataTypes);
            MySqlList.Remove("IMAGE");
            MySqlList.Remove("NTEXT");
            MySqlList.Remove("NVARCHAR");
            MySqlList.Remove("SMALLDATETIME");
            MySqlList.Remove("UNIQUEIDENTIFIER");
            MySqlList.Remove("VARBINARY");
            MySqlList.Remove("VARCHAR");
            DataTypeSupport.Add("MySQL", MySqlList);

            //ORA: Exact value: Oracle
            //ORA: ODBC Escape: Oracle
            //Anecdote: ODBC Alias: MS ODBC for Oracle
            EasyList<string> OraList = new EasyList<string>(BasicOdbcDataTypes);
            OraList.Remove("BIGINT");
            OraList.Remove("BINARY");
            OraList.Remove("BIT");
            OraList.Remove("DATETIME");
            OraList.Remove("IMAGE");
            OraList.Remove("NTEXT");
            OraList.Remove("NVARCHAR");
            OraList.Remove("SMALLDATETIME");
            OraList.Remove("TEXT");
            OraList.Remove("TIME");
            OraList.Remove("TINYINT");
            OraList.Remove("UNIQUEIDENTIFIER");
            OraList.Remove("VARBINARY");
            DataTypeSupport.Add("Oracle", OraList);

            //MSSQL: Exact value: Microsoft SQL Server
            //MSSQL: ODBC Escape: SQL Server
            //MSSQL: ODBC Alias: MS ODBC for SQL Server, MS SQL Server, SQLSRV32
            EasyList<string> MsSqlList = new EasyList<string>(BasicOdbcDataTypes);
            MsSqlList.Remove("DATE");
            MsSqlList.Remove("DOUBLE");
            MsSqlList.Remove("TIME");
            DataTypeSupport.Add("Microsoft SQL Server", MsSqlList);

            //ACCESS: Exact value: Microsoft Access Driver (*.mdb)
            //ACCESS: ODBC Escape: ACCESS
            EasyList<string> AccessList = new EasyList<string>(BasicOdbcDataTypes);
            AccessList.Remove("BIGINT");
            AccessList.Remove("DEC");
            AccessList.Remove("DECIMAL");
            AccessList.Remove("NCHAR");
            AccessList.Remove("NTEXT");
            AccessList.Remove("NVARCHAR");
            AccessList.Remove("SMALLDATETIME");
            AccessList.Remove("TINYINT");
            AccessList.Remove("UNIQUEIDENTIFIER");
            DataTypeSupport.Add("ACCESS", AccessList);

            //JET: Exact value: Microsoft Text Driver (*.txt; *.csv)
            //JET: ODBC Escape: TEXT
            DataTypeSupport.Add("TEXT", new EasyList<string>(BasicOdbcDataTypes));

            //INGRES: Exact Value: Ingres
            //INGRES: Special Prep: Upper
            //INGRES: Alias: Ingres OpenROAD
            EasyList<string> IngList = new EasyList<string>(BasicOdbcDataTypes);
            IngList.Remove("BIGINT");
            IngList.Remove("DOUBLE");
            IngList.Remove("NTEXT");
            IngList.Remove("UNIQUEIDENTIFIER");
            DataTypeSupport.Add("SQL Server", IngList);
            DataTypeSupport.Add("SQL Anywhere", IngList);

            //DB2: Exact value: DB2/NT
            //DB2: ODBC Escape: DB2
            //DB2: Note: Only supports part of the list.  Those data types are unconfirmed.
            EasyList<string> DB2List = new EasyList<string>(BasicOdbcDataTypes);
            DB2List.Remove("BIGINT");
            DB2List.Remove("BINARY");
            DB2List.Remove("DATETIME");
            DB2List.Remove("IMAGE");
            DB2List.Remove("NCHAR");
            DB2List.Remove("NTEXT");
            DB2List.Remove("NVARCHAR");
            DB2List.Remove("SMALLDATETIME");
            DB2List.Remove("TEXT");
            DB2List.Remove("TINYINT");
            DB2List.Remove("UNIQUEIDENTIFIER");
            DB2List.Remove("VARBINARY");
            DataTypeSupport.Add("DB2/NT", DB2List);

            //ADA/ST: Exact value: ADABAS D
            //ADA/ST: Exact value: SESOL
            //ADA/ST: ODBC Alias: SestigO Production Line ODBC 32 bit MS SQL

            //SES: Exact value: SESOL
            //SES: ODBC Escape: SESO
            //SES: ODBC Alias: SestigO Production Line ODBC 32 bit Informix

            //INF: Exact value: SESOL
            //INF: Alias: SESO
            EasyList<string> IfxList = new EasyList<string>(BasicOdbcDataTypes);
            IfxList.Remove("BIGINT");
            IfxList.Remove("BINARY");
            IfxList.Remove("BIT");
            IfxList.Remove("DATETIME");
            IfxList.Remove("DOUBLE");
            IfxList.Remove("IMAGE");
            IfxList.Remove("NTEXT");
            IfxList.Remove("SMALLDATETIME");
            IfxList.Remove("TIME");
            IfxList.Remove("TIMESTAMP");
            IfxList.Remove("TINYINT");
            IfxList.Remove("UNIQUEIDENTIFIER");
            IfxList.Remove("VARBINARY");
            DataTypeSupport.Add("Informix", IfxList);

            //?: Exact value: Sybase SQL Server        
            //?: General: Supports T-SQL – need to confirm Data Types        

            //VIRTUOSO: Exact value: OpenLink Virtuoso Driver

            //MS-SQL: Exact value: Microsoft SQL Server:
            //MS-SQL: General rules: cannot distinguish between transactional and warehouse

            //POSTGRESS: Exact value: PostgreSQL
            //POSTGRESS: Exact value: DataDirect PostgreSQL Driver
        }

        /// <summary>
        /// Get the raw list of data type names for all data types (including user-defined) 
        /// supported by the ODBC driver.
        /// </summary>
        /// <param name="conn">The connection from which to retrieve data types.</param>
        /// <returns>All data type names supported by the ODBC driver.</returns>
        public static string[] GetDataTypeNames(OdbcToadConnection conn)
        {
            // When the DBMS kind is known, a copy of the shared static list from DataTypeSupport is
            // used, so driver-reported names added below do not change the shared list.
            EasyList<string> resultList;

            // OdbcDBType is matched case-insensitively because DataTypeSupport uses
            // CurrentCultureIgnoreCase; an unknown kind starts from an empty list and returns only
            // driver-reported names.
            if (DataTypeSupport.ContainsKey(conn.OdbcDBType))
            {
                resultList = new EasyList<string>(DataTypeSupport[conn.OdbcDBType]);
            }
            else
            {
                resultList = new EasyList<string>();
            }

            // The native connection is borrowed from the pool and must be released even if reading
            // types throws, hence the try/finally.
            NativeOdbcConnection native = (NativeOdbcConnection) conn.Db(ConnectionType.Base);

            FastTable dataTypes;
            try
            {
                dataTypes = native.GetSupportedDataTypes();
            }
            finally
            {
                conn.Release(native);
            }

            // Null means the driver could not report its types; callers get null rather than the
            // static list alone.
            if (dataTypes == null)
            {
                return null;
            }

            foreach (FastRow row in dataTypes.Rows)
            {
                string typeName = row["TYPE_NAME"] as string;
                // ContainsKey guards the EasyList Add, which throws on a duplicate key; empty or
                // non-string TYPE_NAME cells are skipped.
                if (!string.IsNullOrEmpty(typeName) && !resultList.ContainsKey(typeName))
                {
                    resultList.Add(typeName);
                }
            }

            // Values come out in the list's sorted key order, so the result is alphabetical, not
            // in driver order.
            string[] array = new string[resultList.Count];
            for (int i = 0; i < resultList.Count; ++i)
            {
                array[i] = resultList.Values[i];
            }

            return array;
        }

        /// <summary>
        /// The main static Factory method.
        /// </summary>
        /// <remarks>
        /// By convention, Toad supplies two additional, if you will, procedure calls,
        /// Connect() and Disconnect().  Those semantics are provided for ODBC using this convention:
        /// 1. Connect(x) is this method with x = OdbcConnection{ ODBC.ConnectionString }
        /// 2. Disconnect() simply should dispose of any ODBC or native resource.
        /// Because it's more complex to setup the ODBC connection parts, the parameter x 
        /// is the ConnectionString to the ODBC using only the ODBC.NET API provider and its 
        /// features.
        /// </remarks> 
        /// <param name="odbcConn">The ODBC Connection to use while retrieving metadata.
        /// This connection needs to a fully formed with regards to ConnectionString.
        /// Only the ODBC.NET API's support is assumed to be in the connection
        /// string at this point.</param>
        /// <returns>The metadata retrieved for this driver with regard to Schema collections.</returns>
        /// <seealso cref="System.Data.Odbc.OdbcConnection.GetSchema()"/>
        public static OdbcMetaData GetMetaData(OdbcToadConnection odbcConn)
        {
            return GetMetaData(odbcConn, true);
        }

        /// <summary>
        /// Generate odbc metadata for the odbc connection.
        /// </summary>
        /// <param name="odbcConn">The odbc connection used for finding metadata.</param>
        /// <param name="useOdbcNative">
        /// Specify whether to use the .NET odbc interface or OdbcApi (native).
        /// Currently .NET odbc provider is used for finding metadata.
        /// Developer can test the xml output from GetSchema using the 
        /// .NET provider. Possibly no longer needed.
        /// </param>
        /// <returns>Odbc Metadata for the given odbc connection.</returns>
        private static OdbcMetaData GetMetaData(OdbcToadConnection odbcConn, bool useOdbcNative)
        {
            if (odbcConn == null)
            {
                throw new ArgumentNullException("odbcConn");
            }
            NativeOdbcConnection nativeConn = (NativeOdbcConnection) odbcConn.Db(ConnectionType.Base);

            // must have native to get metatdata
            if (useOdbcNative && (nativeConn == null || !nativeConn.State.Equals(ConnectionState.Open)))
            {
                throw new ArgumentException("The Toad ODBC connection must have an open native connection.", "odbcConn");
            }

            OdbcMetaData metaData = null;
            try
            {
                string driverId;
                NativeOdbcConnection natConn = (NativeOdbcConnection) odbcConn.Db(ConnectionType.Base);
                try
                {
                    ConnectionStringParser parser = new ConnectionStringParser(natConn.ConnectionString);
                    // The cache key joins DSN, driver name and driver version, so two DSNs on the
                    // same driver get separate entries, e.g. "Sales_myodbc.dll_3.51_OdbcApi"; it
                    // also becomes part of the dump file name.
                    driverId = parser.Dsn + "_" + natConn.DriverInformation.DriverName + "_"
                               + natConn.DriverInformation.DriverVersion + "_OdbcApi";
                }
                finally
                {
                    // The handle taken for the key is released here, separately from nativeConn,
                    // which is released in the outer finally.
                    odbcConn.Release(natConn);
                }

                // The cache is a plain static Dictionary with no locking, so concurrent first
                // calls for one key can each build metadata; the last write wins.
                if (MetaDataCache.ContainsKey(driverId))
                {
                    metaData = MetaDataCache[driverId];
                }

                if (metaData == null)
                {
                    metaData = new OdbcMetaData(nativeConn, driverId);
                    // Stored before dumping so a failing dump still leaves the entry cached.
                    MetaDataCache[metaData._driverId] = metaData;
                    //No schema for AFS3.
                    if (!(nativeConn is AfsOdbcConnection))
                    {
                        // DumpNewMetaData is Conditional, so this call vanishes unless
                        // ALLWAYS_DUMP_ODBC_METADATA is defined.
                        DumpNewMetaData(metaData);
                    }
                }
            }
            finally
            {
                if (nativeConn != null)
                {
                    odbcConn.Release(nativeConn);
                }
            }

            return metaData;
        }

        private readonly DataSet _metaDataSet;

        private readonly bool _hasDatabases;

        private readonly string _dbType;

        private readonly string _driverId;

        private readonly bool _supportsViews;

        private readonly bool _supportsProcedures;

        /// <summary>
        /// Constructor - private to enforce that this type can only construct itself.
        /// </summary>
        /// <param name="conn">
        /// The connection to the Odbc API provider using the .Net ODBC 
        /// augmented with a live native connection handling the missing metadata pieces.
        /// </param>
        /// <param name="driverId"> stringified driver information for caching.</param>
        private OdbcMetaData(NativeOdbcConnection conn, string driverId)
        {
            _metaDataSet = new DataSet();
            _driverId = driverId;

            // The availability is a copy of the functions callable through the ODBC driver
            // manager (not the driver, seemingly)
            DataTable avail = _metaDataSet.Tables.Add(MetaDataAvailability);
            DataColumnCollection cols = avail.Columns;
            cols.Add(MetaDataTypeCol, Type.GetType("System.String"));
            cols.Add(AvailableCol, Type.GetType("System.Boolean"));
            cols.Add(DetailsCol, Type.GetType("System.String"));

            //Graceful exit if we are not connected.
            if (conn != null)
            {
                //Load the native driver information.
                GetSchema(new OdbcNativeDataTypes(conn));
                GetSchema(new OdbcNativeReservedWords(conn));

                //(datatypes must be first)  We need datatypes to do datadict

                _supportsProcedures = conn.SupportedSQLInformation.Procedures == "Y";
                OdbcAPI.CREATE_VIEW cv = conn.SupportedSQLInformation.CreateView;
                // Views count as supported only when the CREATE_VIEW_IF_EXISTS bit is set in the
                // bitmask; other CREATE_VIEW bits alone give false.
                _supportsViews = (cv & OdbcAPI.CREATE_VIEW.CREATE_VIEW_IF_EXISTS) != 0;
                // Always true once connected; HasDatabases never queries the driver.
                _hasDatabases = true;
                _dbType = conn.DBMSInformation.DBMSName;

                //Firebird returns null for _dbType, resulting in errors.
                if (string.IsNullOrEmpty(_dbType))
                {
                    // Falls back to the driver name when the DBMS name is empty, so DbType may
                    // hold a driver file name instead of a DBMS name.
                    _dbType = conn.DriverInformation.DriverName;
                }
            }

            // Support rows are written even when conn is null, and before the type check, so they
            // record false flags with the null type.
            SaveSupport("Procedures", _supportsProcedures);
            SaveSupport("Views", _supportsViews);
            if (string.IsNullOrEmpty(_dbType))
            {
                // Thrown after construction work, so a null connection always ends here;
                // GetMetaData prevents that by requiring an open native connection.
                throw new InvalidOperationException("Database type must be supplied for ODBC driver.");
            }
        }

        /// <summary>
        /// Checks the resultant DataSet from GetSchema to see if the driver is compliant.
        /// </summary>
        public bool HasDataTypes
        {
            // Reads the availability row written by GetSchema for the "DataTypes" provider; false
            // if that row is missing or unparseable.
            get { return GetMetadataFlag(DataTypes); }
        }

        /// <summary>
        /// Checks the resultant DataSet from GetSchema to see if the driver is compliant.
        /// </summary>
        public bool HasDataSourceInfo
        {
            // No provider here writes a "DataSourceInformation" row, so this reads false unless
            // such a row is added, which makes VerifyDriverSupport false.
            get { return GetMetadataFlag(DataSourceInformation); }
        }

        /// <summary>
        /// Checks the resultant DataSet from GetSchema to see if the driver is compliant.
        /// </summary>
        public bool HasDatabases
        {
            get { return _hasDatabases; }
        }

        /// <summary>
        /// Returns the dbms name as reported by the ODBC driver.
        /// </summary>
        public string DbType
        {
            get { return _dbType; }
        }

        /// <summary>
        /// Checks the resultant DataSet from the native driver to see if Views are supported.
        /// </summary>
        /// <remarks>
        /// Since this information is gathered from driver manager's native calls, 
        /// the assumption is that it applies to the Odbc driver encapsulated by 'this'.
        /// </remarks>
        public bool SupportsViews
        {
            get { return _supportsViews; }
        }

        /// <summary>
        /// Checks the resultant DataSet from the native driver to see if Procedures are 
        /// supported.
        /// </summary>
        /// <remarks>
        /// Since this information is gathered from driver manager's native calls, 
        /// the assumption is that it applies to the Odbc driver encapsulated by 'this'.
        /// </remarks>
        public bool SupportsProcedures
        {
            get { return _supportsProcedures; }
        }

        /// <summary>
        /// Writes the underlying dataset to the user application data folder so that it can
        /// be examined at a later time.
        /// </summary>
        /// <returns>The file into which the Metadata XML was written.
        ///          May be null if an exception occurs (security violation).</returns>
        public FileInfo WriteXml()
        {
            DirectoryInfo di = new DirectoryInfo(Global.ApplicationDataDirectory + "\\Odbc");
            // The driver id goes into the file name unchanged, so characters in DSN or driver
            // names end up in the path.
            FileInfo fi = new FileInfo(string.Format("{0}\\{1}_MetaData.xml", di.FullName, _driverId));

            try
            {
                if (!di.Exists)
                {
                    di.Create();
                }

                // Only SecurityException is caught; IO and path errors from Create or WriteXml
                // propagate to the caller.
                _metaDataSet.WriteXml(fi.FullName);
            }
            catch (SecurityException se)
            {
                Debug.WriteLine("Error writing " + fi);
                Debug.WriteLine(se.ToString());
                fi = null;
            }
            return fi;
        }

        /// <summary>
        /// This method verifies that the ODBC driver is supported by Toad.
        /// </summary>
        /// <param name="displayWarning">
        /// Should a warning be displayed if support isn't available.
        /// </param>
        /// <returns>True if support is determined as available, false otherwise.</returns>
        public bool VerifyDriverSupport(bool displayWarning)
        {
            //301930 - Mapping of this server to Toad features.
            bool hasSupport = HasDatabases && HasDataSourceInfo && HasDataTypes;
            if (!hasSupport && displayWarning)
            {
                // The form's result is ignored; OK and Cancel both return the same hasSupport
                // value.
                ConfirmationForm.Show(Confirmations.DATABASE_NOT_TOAD_CERTIFIED, ConfirmationButtons.OKCancel, SystemIcons.Question,
                                      Global.ApplicationTitle,
                                      Global.GetString(
                                          "Some features may not be available for this ODBC connection without customization."));
            }
            return hasSupport;
        }

        /// <summary>
        /// This method verifies that the ODBC driver is supported by Toad.
        /// </summary>
        /// <returns>True if support is determined as available, false otherwise.</returns>
        public bool VerifyDriverSupport()
        {
            return VerifyDriverSupport(true);
        }

        /// <summary>
        /// Grab the schema from the tableProvider and insert as a result table.
        /// </summary>
        /// <param name="tableProvider">The result table provider.</param>
        private void GetSchema(SchemaTableProvider tableProvider)
        {
            DataTable avail = _metaDataSet.Tables[MetaDataAvailability];

            DataRow row = avail.NewRow();
            row[MetaDataTypeCol] = tableProvider.MetaDataType;

            bool available = false;
            try
            {
                // Provider failures of any type are caught below so one bad driver call cannot
                // stop construction; the message goes into Details.
                DataTable result = tableProvider.Schema;
                // An empty table is treated like a missing one and is not added to the DataSet,
                // leaving Available false.
                if (result != null && result.Rows.Count > 0)
                {
                    // Adding fails if a table of the same name is already in the DataSet, which
                    // lands in the catch and marks the row unavailable.
                    _metaDataSet.Tables.Add(result);
                    available = true;
                }
                else
                {
                    row[DetailsCol] = "No error reading " + tableProvider.MetaDataType + ", but the driver returned no results.";
                }
            }
                // We don't know what exceptions might be thrown, we except on all to avoid a crash.
            catch (Exception e)
            {
                row[DetailsCol] = "Error reading " + tableProvider.MetaDataType + ":\n" + e + "\n";
            }

            row[AvailableCol] = available;
            avail.Rows.Add(row);
        }

        private void SaveSupport(string feature, bool available)
        {
            DataTable avail = _metaDataSet.Tables[MetaDataAvailability];

            DataRow row = avail.NewRow();
            row[MetaDataTypeCol] = "Supports " + feature;
            row[AvailableCol] = available;
            if (!available)
            {
                // Details use _dbType, which is still null here when conn was null, giving " does
                // not support views."
                row[DetailsCol] = string.Format("{0} does not support {1}.", _dbType, feature.ToLower());
            }
            avail.Rows.Add(row);
        }


        /// <summary>
        /// Check the metadata for the availability of a specific API.
        /// </summary>
        /// <param name="flag">
        /// One of "DataSourceInformation", "DataTypes", "ReservedWords", or "Restrictions".
        /// Technically these are Tables under the MetaDataCollections Table, but they
        /// may be added as values.
        /// </param>
        /// <returns>The availability flag of the metadata value.</returns>
        private bool GetMetadataFlag(string flag)
        {
            DataTable avail = _metaDataSet.Tables[MetaDataAvailability];

            // The flag is spliced into a Select filter, so a value containing a quote would break
            // the expression; callers pass only constant names.
            DataRow[] rows = avail.Select("MetaDataType='" + flag + "'");
            if (rows.Length > 0)
            {
                bool ret;
                object cell = rows[0][AvailableCol];
                // The cell holds a Boolean, so ToString yields "True" or "False" and TryParse
                // accepts it; DBNull yields "" and falls through to false.
                if (cell != null && Boolean.TryParse(cell.ToString(), out ret))
                {
                    return ret;
                }
            }
            return false;
        }

        #region DotNet
        
        private static bool GetSupportDotNet(OdbcConnection conn, string feature)
        {
            // The union of all schema collections across all Net Odbc Drivers.
            // As of 4/5/04, this is the super set of:
            //DataSourceInformation
            //DataTypes
            //MetaDataCollections
            //ReservedWords
            //Restrictions
            //Tables
            //Columns
            //Procedures
            //Indexes
            //IndexColumns
            //ProcedureParameters
            //Views
            //TablePrivileges
            //ColumnPrivileges
            //--------- We also do native calls for:
            //Keywords
            //Literals
            //BestRowIdentifier

            // Get counts on reserved words.
            System.Data.DataTable all = conn.GetSchema();
            // Feature is spliced into the filter text as-is, so it must not contain a single
            // quote.
            DataRow[] row = all.Select(String.Format("CollectionName = '{0}'", feature));
            return row != null && row.Length > 0;
        }

        // can't use connection.Database here, ODBC driver doesn't seem to 
        // make it easy to discern this information.
        private static bool GetHasDatabases(OdbcConnection conn)
        {
            // Get after those counts and find out if any table owner has a valid catalog name.
            System.Data.DataTable tables = GetSchemaWildcard("Tables", conn);
            // Any table with a catalog means databases exist; schema names are the fallback
            // evidence.
            DataRow[] hasCats = tables.Select("TABLE_CAT IS NOT NULL");
            if (hasCats == null || hasCats.Length == 0)
            {
                // It's possible that the driver actually does return Table Qualifiers.
                hasCats = tables.Select("TABLE_SCHEM IS NOT NULL");
                return hasCats != null && hasCats.Length != 0;
            }
            return true;
        }

        internal static DataTable GetSchemaWildcard(string schema, OdbcConnection conn)
        {
            DataTable result;
            try
            {
                // Restriction arrays are tried from catalog wildcard, then schema wildcard, then
                // none, since drivers differ in which positions they accept or fill.
                result = conn.GetSchema(schema, new[] {"%"});
                if (result.Rows.Count == 0)
                {
                    result = conn.GetSchema(schema, new[] {null, "%"});
                }
            }
            catch (OdbcException)
            {
                try
                {
                    result = conn.GetSchema(schema, new[] {null, "%"});
                }
                catch (OdbcException)
                {
                    // An OdbcException from this last, unrestricted attempt reaches the caller.
                    result = conn.GetSchema(schema);
                }
            }
            return result;
        }

        #endregion

		/// <summary>
		/// Dump newly retrieved metadata for the ODBC connection.
		/// </summary>
		/// <remarks>
		/// The ODBC metadata is cached on the premise that it is retrieved
		/// once to save users the time required to retrieve it (as a user
		/// may open multiple instances of ToadMySql). However, this is
		/// likely a very rare occurance as metadata is driver-dependent
		/// and not server-dependent. If we change we can remove this
		/// functionality as done for SQL Server in TT-4810.
		/// </remarks>
		/// <param name="metaData">The odbc metadata to save off</param>
		[System.Diagnostics.Conditional("ALLWAYS_DUMP_ODBC_METADATA")]
		private static void DumpNewMetaData(OdbcMetaData metaData)
		{
			metaData.WriteXml();
		}

        #region New.NET 1.1 Types

#region Private

        /// <summary>
        /// Handles the simple case of specifying a single string value to be added to the 
        /// underlying key collection.
        /// </summary>
        private sealed class EasyList<TType> : SortedList<TType, TType>
        {
            /// <summary>
            /// Default Constructor.
            /// </summary>
            public EasyList()
            {
            }

            /// <summary>
            /// New List constructor.
            /// </summary>
            /// <param name="rhs">the list from which to initialize.</param>
            public EasyList(IDictionary<TType, TType> rhs)
                : base(rhs)
            {
            }

            /// <summary>
            /// Syntactic sugar to allow adding a single object.
            /// </summary>
            /// <param name="value">the value to add to the collection.</param>
            public void Add(TType value)
            {
                // Key and value are the same item; a duplicate throws ArgumentException, as
                // SortedList does.
                base.Add(value, value);
            }
        }

        /// <summary>
        /// Abstract base class to provide generic support for real ODBC driver schema and
        /// faked schema as well as simple type substitution (e.g., retrieve a ResultSet by 
        /// passing a value, rather than calling a method).
        /// </summary>
        private abstract class SchemaTableProvider
        {
            public readonly string MetaDataType;

            //Derived classes implement to do the actual driver call.

            /// <value>The result table.</value>
            public abstract DataTable Schema { get; }

            //Call the base constructor to give the strings proper substitution.
            public SchemaTableProvider(string metaDataType)
            {
                MetaDataType = metaDataType;
            }
        }

        #endregion Private

        /// <summary>
        /// A provider of metadata information that uses ADO.NET's ODBC provider.
        /// </summary>
        private sealed class OdbcNetSchema : SchemaTableProvider
        {
            private readonly OdbcConnection _conn;

            public OdbcNetSchema(OdbcConnection conn, string metaDataType)
                : base(metaDataType)
            {
                _conn = conn;
            }

            public override DataTable Schema
            {
                get { return _conn.GetSchema(MetaDataType); }
            }
        }

        #region OdbcNativeSchema provider

        /// <summary>
        /// A provider of metadata information that uses .NET native ODBC API.
        /// </summary>
        private abstract class OdbcNativeSchema : SchemaTableProvider
        {
            protected NativeOdbcConnection _conn;

            public OdbcNativeSchema(NativeOdbcConnection conn, string metaDataType)
                : base(metaDataType)
            {
                _conn = conn;
            }

            protected static readonly char[] Delimiter = new[] {','};
        }

        /// <summary>
        /// Obtains the Native Available Data Types for the Odbc.
        /// </summary>
        private sealed class OdbcNativeDataTypes : OdbcNativeSchema
        {
            public OdbcNativeDataTypes(NativeOdbcConnection conn)
                : base(conn, "DataTypes")
            {
                // Reassigns the field the base constructor already set; harmless but redundant.
                _conn = conn;
            }

            /// <value>Returns the result table.</value>
            public override DataTable Schema
            {
                get
                {
                    // A null result here throws on TableName; GetSchema catches it and marks
                    // DataTypes unavailable.
                    FastTable table = _conn.GetSupportedDataTypes();
                    // Renamed so the DataSet table and the availability lookup both use
                    // "DataTypes".
                    table.TableName = DataTypes;
                    IFastConversion conv = new DefaultFastConversion();
                    return table.GetDataTable(conv);
                }
            }
        }

        /// <summary>
        /// Provides Reserved words not provided by the driver.
        /// </summary>
        private sealed class OdbcNativeReservedWords : OdbcNativeSchema
        {
            public OdbcNativeReservedWords(NativeOdbcConnection conn)
                : base(conn, "ReservedWords")
            {
                _conn = conn;
            }

            /// <value>Returns the result table.</value>
            public override DataTable Schema
            {
                get
                {
                    //Basic ODBC words.
                    DataTable words = new DataTable(ReservedWords);
                    // The column is named DataType though it holds reserved words; consumers of
                    // this table read it by that name.
                    words.Columns.Add("DataType", typeof (string));
                    ParseDelimited(words, 
                        "ABSOLUTE,ACTION,ADA,ADD,ALL,ALLOCATE,ALTER,AND,ANY,ARE,AS,ASC,"
                        + "ASSERTION,AT,AUTHORIZATION,AVG,BEGIN,BETWEEN,BIT,BIT_LENGTH,BOTH,"
                        + "BY,CASCADE,CASCADED,CASE,CAST,CATALOG,CHAR,CHAR_LENGTH,CHARACTER,"
                        + "CHARACTER_LENGTH,CHECK,CLOSE,COALESCE,COLLATE,COLLATION,COLUMN,"
                        + "COMMIT,CONNECT,CONNECTION,CONSTRAINT,CONSTRAINTS,CONTINUE,CONVERT,"
                        + "CORRESPONDING,COUNT,CREATE,CROSS,CURRENT,CURRENT_DATE,CURRENT_TIME,"
                        + "CURRENT_TIMESTAMP,CURRENT_USER,CURSOR,DATE,DAY,DEALLOCATE,DEC,"
                        + "DECIMAL,DECLARE,DEFAULT,DEFERRABLE,DEFERRED,DELETE,DESC,DESCRIBE,"
                        + "DESCRIPTOR,DIAGNOSTICS,DISCONNECT,DISTINCT,DOMAIN,DOUBLE,DROP,ELSE,"
                        + "END,END-EXEC,ESCAPE,EXCEPT,EXCEPTION,EXEC,EXECUTE,EXISTS,EXTERNAL,"
                        + "EXTRACT,FALSE,FETCH,FIRST,FLOAT,FOR,FOREIGN,FORTRAN,FOUND,FROM,FULL,"
                        + "GET,GLOBAL,GO,GOTO,GRANT,GROUP,HAVING,HOUR,IDENTITY,IMMEDIATE,IN,"
                        + "INCLUDE,INDEX,INDICATOR,INITIALLY,INNER,INPUT,INSENSITIVE,INSERT,"
                        + "INT,INTEGER,INTERSECT,INTERVAL,INTO,IS,ISOLATION,JOIN,KEY,LANGUAGE,"
                        + "LAST,LEADING,LEFT,LEVEL,LIKE,LOCAL,LOWER,MATCH,MAX,MIN,MINUTE,MODULE,"
                        + "MONTH,NAMES,NATIO");

                    // Driver keywords are appended after the base list with no de-duplication, so
                    // a word can appear twice.
                    ParseDelimited(words, _conn.SupportedSQLInformation.Keywords);
                    return words;
                }
            }

            /// <summary>
            /// parse the drivers use of delimiters into data rows.
            /// </summary>
            /// <param name="table">Reserved words for the current driver.</param>
            /// <param name="delim">The delimited list of words.</param>
            private static void ParseDelimited(DataTable table, string delim)
            {
                if (!String.IsNullOrEmpty(delim))
                {
                    // Items are taken as split, with no trimming, so spaces after commas stay in
                    // the words.
                    string[] array = delim.Split(Delimiter);
                    foreach (string item in array)
                    {
                        DataRow row = table.NewRow();
                        row["DataType"] = item;
                        table.Rows.Add(row);
                    }
                }
            }
        }

        #endregion OdbcNativeSchema provider
        #endregion New.NET 1.1 Types
    }
}
