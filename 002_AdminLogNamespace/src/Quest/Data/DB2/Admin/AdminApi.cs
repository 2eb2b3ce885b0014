/*
 * Defines an exception that carries SQL diagnostic values, a set of plain data holders (a SQL
 * communication area, database, DCS and node directory entries, configuration parameter
 * descriptors and a reorganization request), and an AdminApi class that owns one native
 * data-source block. AdminApi allocates that block in its constructor and frees it once, through
 * Dispose or the finalizer. For directory scans, each GetNext call advances a one-based cursor
 * over a SortedList and returns null once the cursor passes the list's count. The matching Close
 * call clears that list and rewinds its cursor to zero, so a new scan starts again at the first
 * entry.
 */
using System;
using System.Collections;
using System.Security;
using System.IO;

namespace Quest.Data.DB2.Admin
{
    // AdminApiException class
    public class AdminApiException : System.ApplicationException
    {
        /// <summary>
        /// errorCode is the only field that every constructor sets; the others keep null or zero
        /// unless the overload that takes them is used.
        /// </summary>
        int errorCode;
        string[] sqlerrmc;
        short sqlerrml;
        string sqlerrp;
        int[] sqlerrd;
        string sqlwarn;
        string sqlstate;
        string extraInfo;

        /// <summary>
        /// Stores the mc and sqlerrd array references as given rather than copying them, so later
        /// changes the caller makes to those arrays show through SqlErrMC and get_SqlErrD.
        /// </summary>
        public AdminApiException(
                  String errorMessage,
                  int errorCode,
                  string[] mc,
                  short sqlerrml,
                  string sqlerrp,
                  int[] sqlerrd,
                  string sqlwarn,
                  string sqlstate)
           : base(errorMessage)
        {
            this.errorCode = errorCode;
            this.sqlerrmc = mc;
            this.sqlerrml = sqlerrml;
            this.sqlerrp = sqlerrp;
            this.sqlerrd = sqlerrd;
            this.sqlwarn = sqlwarn;
            this.sqlstate = sqlstate;
        }

        /// <summary>
        /// Sets only the code and message tokens; sqlerrml, sqlerrp, sqlerrd, sqlwarn, sqlstate and
        /// extraInfo stay null or zero.
        /// </summary>
        public AdminApiException(
                  String errorMessage,
                  int errorCode,
                  string[] mc)
           : base(errorMessage)
        {
            this.errorCode = errorCode;
            this.sqlerrmc = mc;
        }

        /// <summary>
        /// Apart from the code, only extraInfo is set, so SqlErrMC returns null for exceptions
        /// built with this overload.
        /// </summary>
        public AdminApiException(
                  String errorMessage,
                  int errorCode,
                  string extraInformation)
           : base(errorMessage)
        {
            this.errorCode = errorCode;
            this.extraInfo = extraInformation;
        }

        public AdminApiException(
                  String errorMessage,
                  int errorCode)
           : base(errorMessage)
        {
            this.errorCode = errorCode;
            // This overload gives SqlErrMC a 100-slot array of nulls, so indexes 0 to 99 read as
            // null rather than throwing, unlike the extra-information overload, which leaves the
            // array null.
            this.sqlerrmc = new string[100];
        }

        public int ErrorCode { get { return errorCode; } }
        /// <summary>
        /// The getters hand out the stored array references, so a caller can change the contents
        /// held inside the exception.
        /// </summary>
        public string[] SqlErrMC { get { return sqlerrmc; } }
        public short get_SqlErrML { get { return sqlerrml; } }
        public string get_SqlErrRP { get { return sqlerrp; } }
        public int[] get_SqlErrD { get { return sqlerrd; } }
        public string get_SqlWarn { get { return sqlwarn; } }
        public string get_SqlState { get { return sqlstate; } }
        public string ExtraInfo { get { return extraInfo; } }
    }

    // SqlCommunicationArea structure
    public class SqlCommunicationArea
    {
        /// <summary>
        /// Each property below reads and writes exactly one of these public fields, so code that
        /// uses the field and code that uses the property always see the same value.
        /// </summary>
        public string sqlcaid;
        public int sqlcabc;
        public int sqlcode;
        public short sqlerrml;
        public string sqlerrmc;
        public string sqlerrp;
        /// <summary>
        /// Unlike AdminApiException, the message tokens here are one string, not an array.
        /// </summary>
        public int[] sqlerrd;
        public string sqlwarn;
        public string sqlstate;

        public SqlCommunicationArea()
        {
            // Only the diagnostic array is allocated up front, as six zeros, so
            // ArrayDiagnosticInformation is non-null on a new instance while every string field
            // starts out null.
            this.sqlerrd = new int[6];
        }
        public string Id { get { return sqlcaid; } set { sqlcaid = value; } }

        public int Size { get { return sqlcabc; } set { sqlcabc = value; } }

        public int ReturnCode { get { return sqlcode; } set { sqlcode = value; } }

        public short LengthSqlErr { get { return sqlerrml; } set { sqlerrml = value; } }

        public string ErrorTokens { get { return sqlerrmc; } set { sqlerrmc = value; } }

        public string DiagnosticInformation { get { return sqlerrp; } set { sqlerrp = value; } }

        /// <summary>
        /// The setter replaces the whole array reference, so the six-element length set by the
        /// constructor is not kept once a caller assigns a different array.
        /// </summary>
        public int[] ArrayDiagnosticInformation { get { return sqlerrd; } set { sqlerrd = value; } }

        public string WarningFlags { get { return sqlwarn; } set { sqlwarn = value; } }

        public string State { get { return sqlstate; } set { sqlstate = value; } }
    }

    // DatabaseDirectoryScanData structure
    [Serializable]
    public class DatabaseDirectoryScanData
    {
        // Private Variables
        private string alias;
        /// <summary>
        /// Because the class is marked Serializable, the runtime serializer writes these private
        /// fields by name, so renaming one changes the serialized form.
        /// </summary>
        private string dbname;
        private string drive;
        private string intname;
        private string nodename;
        private string dbtype;
        private string comment;
        private short com_codepage;
        private sbyte type;
        private UInt16 authentication;
        private string glbdbname;
        private string dceprincipal;
        private Int16 cat_nodenum;
        private Int16 nodenum;
        // Default DatabaseDirectoryScanData constructor 
        public DatabaseDirectoryScanData()
        {
        }

        /// <summary>
        /// Reports only the alias, the database name and the drive; the other fields are left out.
        /// Example: AliasName "SAMPLE", DatabaseName "SAMPLE", DrivePath "C:" give "AliasName
        /// SAMPLE\r\nDatabaseName SAMPLE\r\nDrive-Path C:\r\n".
        /// </summary>
        public string GetString()
        {
            string result = "";
            string currVal;

            currVal = alias;
            // String concatenation treats a null field as empty, so an unset alias yields the line
            // "AliasName " followed by a line break, with no exception.
            result += "AliasName " + currVal + "\r\n";
            currVal = dbname;
            result += "DatabaseName " + currVal + "\r\n";
            currVal = drive;
            result += "Drive-Path " + currVal + "\r\n";
            return result;
        }

        // Properties
        public string AliasName
        {
            get
            {
                return alias;
            }

            set
            {
                alias = value;
            }
        }

        public string DatabaseName
        {
            get
            {
                return dbname;
            }

            set
            {
                dbname = value;
            }
        }

        public string DrivePath
        {
            get
            {
                return drive;
            }

            set
            {
                drive = value;
            }
        }

        /// <summary>
        /// Backed by intname, not by a field with a matching name.
        /// </summary>
        public string DatabaseSubdirectory
        {
            get
            {
                return intname;
            }

            set
            {
                intname = value;
            }
        }

        public string NodeName
        {
            get
            {
                return nodename;
            }

            set
            {
                nodename = value;
            }
        }

        /// <summary>
        /// Release reads and writes the dbtype field.
        /// </summary>
        public string Release
        {
            get
            {
                return dbtype;
            }

            set
            {
                dbtype = value;
            }
        }

        public string Comment
        {
            get
            {
                return comment;
            }

            set
            {
                comment = value;
            }
        }

        public short CodePageOfComment
        {
            get
            {
                return com_codepage;
            }

            set
            {
                com_codepage = value;
            }
        }

        public sbyte EntryType
        {
            get
            {
                return type;
            }

            set
            {
                type = value;
            }
        }

        public UInt16 AuthenticationType
        {
            get
            {
                return authentication;
            }

            set
            {
                authentication = value;
            }
        }

        public string GlobalDatabaseName
        {
            get
            {
                return glbdbname;
            }

            set
            {
                glbdbname = value;
            }
        }

        public string DceKerberosPrincipalName
        {
            get
            {
                return dceprincipal;
            }

            set
            {
                dceprincipal = value;
            }
        }

        public Int16 CatalogNodeNumber
        {
            get
            {
                return cat_nodenum;
            }

            set
            {
                cat_nodenum = value;
            }
        }

        public Int16 NodeNumber
        {
            get
            {
                return nodenum;
            }

            set
            {
                nodenum = value;
            }
        }

    }

    // DcsDirectoryScanData structure
    [Serializable]
    public class DcsDirectoryScanData
    {
        // Private Variables
        private String localName;
        private String targetName;
        private String comment;

        // Default DcsDirectoryScanData constructor 
        public DcsDirectoryScanData()
        {
        }

        /// <summary>
        /// Unlike the database entry's version, this reports every field of the class, one labelled
        /// line each, with CRLF line ends; a null value prints as an empty string after its label.
        /// </summary>
        public String GetString()
        {
            String result = "";
            String currVal;

            currVal = localName;
            result += "LocalName " + currVal + "\r\n";
            currVal = targetName;
            result += "TargetName " + currVal + "\r\n";
            currVal = comment;
            result += "Comment " + currVal + "\r\n";
            return result;
        }

        // Properties

        public String LocalName
        {
            get
            {
                return localName;
            }

            set
            {
                localName = value;
            }
        }

        public String TargetName
        {
            get
            {
                return targetName;
            }

            set
            {
                targetName = value;
            }
        }

        public String Comment
        {
            get
            {
                return comment;
            }

            set
            {
                comment = value;
            }
        }

    }

    public class RuntimeProgramID
    {
        private string programID;

        public RuntimeProgramID()
        {
        }

        public string ProgramID
        {
            get
            {
                return programID;
            }

            set
            {
                programID = value;
            }
        }
    }

    // ConfigurationParameterSetInfo structure
    public class ConfigurationParameterSetInfo
    {
        private string paramName;
        private UInt32 paramToken;
        private string paramValue;
        private string paramFlags;
        private Boolean paramDelayed;

        /// <summary>
        /// No defaults are assigned: the strings start null, ParamToken starts at 0 and
        /// ParamDelayed starts false.
        /// </summary>
        public ConfigurationParameterSetInfo()
        {
        }

        public string ParamName
        {
            get
            {
                return paramName;
            }

            set
            {
                paramName = value;
            }
        }

        public UInt32 ParamToken
        {
            get
            {
                return paramToken;
            }

            set
            {
                paramToken = value;
            }
        }

        public string ParamValue
        {
            get
            {
                return paramValue;
            }

            set
            {
                paramValue = value;
            }
        }

        public string ParamFlags
        {
            get
            {
                return paramFlags;
            }

            set
            {
                paramFlags = value;
            }
        }

        public Boolean ParamDelayed
        {
            get
            {
                return paramDelayed;
            }

            set
            {
                paramDelayed = value;
            }
        }
    }

    // NodeDirectoryScanData structure
    [Serializable]
    public class NodeDirectoryScanData
    {
        // Private Variables
        private string nodename;
        /// <summary>
        /// No constructor is declared, so a new entry has every string null and every numeric field
        /// zero until its setters are called.
        /// </summary>
        private string local_lu;
        private string partner_lu;
        private string mode;
        private string comment;
        private UInt16 com_codepage;
        private UInt16 adapter;
        private string networkid;
        private SByte protocol;
        private string sym_dest_name;
        private UInt16 security_type;
        private string hostname;
        private string service_name;
        private string fileserver;
        private string objectname;
        private string instance_name;
        private string computername;
        private string system_name;
        private string remote_instname;
        private SByte catalog_node_type;
        private UInt16 os_type;
        private string chgpwd_lu;
        private string transpn;
        private string lanaddr;

        public String NodeName
        {
            get
            {
                return nodename;
            }

            set
            {
                nodename = value;
            }
        }

        public String LocalLuName
        {
            get
            {
                return local_lu;
            }

            set
            {
                local_lu = value;
            }
        }

        public String PartnerLuName
        {
            get
            {
                return partner_lu;
            }

            set
            {
                partner_lu = value;
            }
        }

        public String Mode
        {
            get
            {
                return mode;
            }

            set
            {
                mode = value;
            }
        }

        public String Comment
        {
            get
            {
                return comment;
            }

            set
            {
                comment = value;
            }
        }

        public UInt16 CodePageOfComment
        {
            get
            {
                return com_codepage;
            }

            set
            {
                com_codepage = value;
            }
        }
        public UInt16 NetBIOSAdapter
        {
            get
            {
                return adapter;
            }

            set
            {
                adapter = value;
            }
        }

        public String APPNNetworkID
        {
            get
            {
                return networkid;
            }

            set
            {
                networkid = value;
            }
        }

        public SByte ProtocolType
        {
            get
            {
                return protocol;
            }

            set
            {
                protocol = value;
            }
        }

        public String CPICSymDestName
        {
            get
            {
                return sym_dest_name;
            }

            set
            {
                sym_dest_name = value;
            }
        }

        public UInt16 CPICSecurityType
        {
            get
            {
                return security_type;
            }

            set
            {
                security_type = value;
            }
        }

        public String TCPIPHostName
        {
            get
            {
                return hostname;
            }

            set
            {
                hostname = value;
            }
        }

        public String TCPIPServiceName
        {
            get
            {
                return service_name;
            }

            set
            {
                service_name = value;
            }
        }

        public String IPXSPXFileserverName
        {
            get
            {
                return fileserver;
            }

            set
            {
                fileserver = value;
            }
        }

        public String IPXSPXObjectName
        {
            get
            {
                return objectname;
            }

            set
            {
                objectname = value;
            }
        }

        public String LOCALInstanceName
        {
            get
            {
                return instance_name;
            }

            set
            {
                instance_name = value;
            }
        }

        public String ComputerName
        {
            get
            {
                return computername;
            }

            set
            {
                computername = value;
            }
        }

        public String SystemName
        {
            get
            {
                return system_name;
            }

            set
            {
                system_name = value;
            }
        }

        public String RemoteInstanceName
        {
            get
            {
                return remote_instname;
            }

            set
            {
                remote_instname = value;
            }
        }

        public SByte CatalogNodeType
        {
            get
            {
                return catalog_node_type;
            }

            set
            {
                catalog_node_type = value;
            }
        }

        public UInt16 OSType
        {
            get
            {
                return os_type;
            }

            set
            {
                os_type = value;
            }
        }

        public String ChangePasswordLuName
        {
            get
            {
                return chgpwd_lu;
            }

            set
            {
                chgpwd_lu = value;
            }
        }
        /// <summary>
        /// Backed by transpn; likewise ChangePasswordLuName uses chgpwd_lu and LANAdapterAddress
        /// uses lanaddr.
        /// </summary>
        public String TRANSactionProgramName
        {
            get
            {
                return transpn;
            }

            set
            {
                transpn = value;
            }
        }

        public String LANAdapterAddress
        {
            get
            {
                return lanaddr;
            }

            set
            {
                lanaddr = value;
            }
        }

    }

    /// <summary>
    /// A parameter is described either by a token and a ready value, or by a token, a managed type
    /// and a value size. Each constructor sets only its own group of fields.
    /// </summary>
    [Serializable]
    public class ConfigurationParameter
    {
        private UInt32 token;
        private UInt32 valueSize;
        private Type managedType;
        private object cfgvalue;

        /// <summary>
        /// Leaves managedType null and valueSize 0; only Token and Value are meaningful after this
        /// overload.
        /// </summary>
        public ConfigurationParameter(UInt32 token, System.Object value)
        {
            this.token = token;
            this.cfgvalue = value;
        }

        /// <summary>
        /// Leaves Value null; the type and size describe a value that has not been supplied yet.
        /// </summary>
        public ConfigurationParameter(UInt32 token, System.Type managedType, UInt32 valueSize)
        {
            this.token = token;
            this.managedType = managedType;
            this.valueSize = valueSize;
        }

        public ConfigurationParameter()
        {
            // Assigning 0 matches the field's default, so a parameterless instance starts with
            // token 0, size 0 and null type and value.
            token = 0;
        }

        public UInt32 Token
        {
            get
            {
                return token;
            }

            set
            {
                token = value;
            }
        }

        public UInt32 ValueSize
        {
            get
            {
                return valueSize;
            }

            set
            {
                valueSize = value;
            }
        }

        public object Value
        {
            get
            {
                return cfgvalue;
            }

            set
            {
                cfgvalue = value;
            }
        }

        public Type ManagedType
        {
            get
            {
                return managedType;
            }

            set
            {
                managedType = value;
            }
        }

    }

    public class ReorgData
    {
        private UInt32 m_uReorgType;
        private UInt32 m_uReorgFlags;
        private Int32 m_nNodeListFlag;
        private UInt32 m_uNumNodes;
        private Int16[] m_nodeList;
        private string m_tableName;
        private string m_orderByIndex;
        private string m_sysTempSpace;

        /// <summary>
        /// A new request starts with ReorgType 1 and no node list. ReorgFlags and NodeListFlag
        /// start at zero, and the three strings start null.
        /// </summary>
        public ReorgData()
        {
            m_uReorgType = 1;
            m_nodeList = null;
            m_uNumNodes = 0;
        }

        public UInt32 ReorgType
        {
            get
            {
                return m_uReorgType;
            }

            set
            {
                m_uReorgType = value;
            }
        }

        public UInt32 ReorgFlags
        {
            get
            {
                return m_uReorgFlags;
            }

            set
            {
                m_uReorgFlags = value;
            }
        }

        public Int32 NodeListFlag
        {
            get
            {
                return m_nNodeListFlag;
            }

            set
            {
                m_nNodeListFlag = value;
            }
        }

        /// <summary>
        /// Nothing in this class ties NumNodes to NodeList.Length, so setting one never updates the
        /// other.
        /// </summary>
        public UInt32 NumNodes
        {
            get
            {
                return m_uNumNodes;
            }

            set
            {
                m_uNumNodes = value;
            }
        }

        public Int16[] NodeList
        {
            get
            {
                return m_nodeList;
            }

            set
            {
                m_nodeList = value;
            }
        }

        public string TableName
        {
            get
            {
                return m_tableName;
            }

            set
            {
                m_tableName = value;
            }
        }

        public string OrderByIndex
        {
            get
            {
                return m_orderByIndex;
            }

            set
            {
                m_orderByIndex = value;
            }
        }

        public string SysTempSpace
        {
            get
            {
                return m_sysTempSpace;
            }

            set
            {
                m_sysTempSpace = value;
            }
        }
    }

    public partial class AdminApi : IDisposable
    {
        // API Private Variables
        private Boolean disposed;

        /// <summary>
        /// Points to a native block that this instance owns. The constructor allocates it, and
        /// DisposeResources frees it and sets the pointer back to null.
        /// </summary>
        private unsafe DB2DataSourceNameSpace.DB2DataSource* db2DataSource;

        private Boolean bLdapChecked = false;
        private Boolean bLdapEnabled = false;
        /// <summary>
        /// SortedList orders entries by key, so the positions that GetByIndex walks follow key
        /// order, not the order in which entries were added.
        /// </summary>
        private SortedList dbDirList = new SortedList();
        private SortedList nodeDirList = new SortedList();

        // API Private Members
        private int dbDirCurrentEntry = 0;
        /// <summary>
        /// Each cursor counts GetNext calls since the last matching Close call. A value of 0 means
        /// no entry has been returned yet.
        /// </summary>
        private int nodeDirCurrentEntry = 0;

        /// <summary>
        /// Releases the native block held in db2DataSource and suppresses finalization.
        /// </summary>
        private unsafe void DisposeResources()
        {
            // The null check covers a constructor that produced no block, and a second call after
            // the block has already been freed.
            if (db2DataSource != null)
            {
                // The size passed here, 416, must match the size given to Module1.@new in the
                // constructor.
                Module1.delete((void*)db2DataSource, 416ul);
                // Clearing the pointer means a later call skips the delete, so the block is freed
                // only once.
                db2DataSource = null;
            }
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// The native block is released on the first call, whether or not disposing is true.
        /// </summary>
        protected virtual void Dispose(Boolean disposing)
        {
            // The disposed flag turns every call after the first into a no-op, whether it comes
            // from Dispose or from the finalizer.
            if (!disposed)
            {
                DisposeResources();
                disposed = true;
            }
        }

        ~AdminApi()
        {
            // Runs only if Dispose was never called. It passes false, but the native block is
            // still freed on this path.
            Dispose(false);
        }
        /// <summary>
        /// Turns a fixed-size native character buffer into a trimmed managed string, using the
        /// platform's default encoding to read exactly size bytes from array.
        /// </summary>
        private unsafe string arrayToString(sbyte* array, uint size)
        {
            // The uint size is cast to int, so a size above int.MaxValue becomes negative and the
            // string constructor throws. The buffer must hold at least size bytes.
            string result = new string(array, 0, (int)size);
            // NUL padding is stripped first, because Trim() does not treat '\0' as white space;
            // the plain Trim() then removes surrounding spaces. Example: the 10 bytes "SAMPLE
            // \0\0" become "SAMPLE  " and then "SAMPLE".
            result = result.Trim(new char[] { '\0' });
            return result.Trim();
        }

        // Constructor for class AdminApi 
        public unsafe AdminApi()
        {
            disposed = false;
            // The allocated size, 416, is the same size that DisposeResources later passes to
            // Module1.delete.
            DB2DataSourceNameSpace.DB2DataSource* source = (DB2DataSourceNameSpace.DB2DataSource*)Module1.@new(416ul);
            bool constructed = false;
            DB2DataSourceNameSpace.DB2DataSource* result;
            try
            {
                // If the allocation returned null, Module1.dfz is not called and db2DataSource
                // ends up null. DisposeResources then has nothing to free.
                if (source != null)
                {
                    result = Module1.dfz(source);
                }
                else
                {
                    result = null;
                }
                // This is reached only if Module1.dfz returned without throwing. If it throws,
                // constructed stays false, and the finally block frees the raw block before the
                // exception leaves the constructor.
                constructed = true;
            }
            finally
            {
                if (!constructed)
                {
                    Module1.delete((void*)source, 416ul);
                }
            }
            // Stores the pointer returned by Module1.dfz, not the raw allocation.
            db2DataSource = result;
        }

        #region IDisposable Members
        // This code added to correctly implement the disposable pattern.
        public void Dispose()
        {
            // Dispose of unmanaged resources.
            Dispose(true);

            // Suppress finalization since the class has already
            // been disposed successfully.
            GC.SuppressFinalize(this);
        }
        #endregion

        public DatabaseDirectoryScanData GetNextDatabaseDirectoryEntry()
        {
            DatabaseDirectoryScanData current = null;
            // The cursor is advanced before the check, so the first call reads index 0. Example:
            // with two entries, calls return entry 0, entry 1, then null, with the cursor at 3.
            ++dbDirCurrentEntry;
            // The cursor keeps growing on every call past the end, so each later call also returns
            // null until CloseDirectoryScan resets it.
            if (dbDirCurrentEntry <= dbDirList.Count)
            {
                // The as cast returns null, not an exception, if a stored value is not a
                // DatabaseDirectoryScanData, so a null result can also mean a value of the wrong
                // type.
                current = dbDirList.GetByIndex(dbDirCurrentEntry - 1) as DatabaseDirectoryScanData;
            }

            return current;
        }

        public void CloseDirectoryScan()
        {
            // Clears only the database list; the node list and its cursor are left unchanged.
            dbDirList.Clear();
            dbDirCurrentEntry = 0;
        }

        public NodeDirectoryScanData GetNextNodeDirectoryEntry()
        {
            NodeDirectoryScanData current = null;
            // Uses the same one-based cursor scheme as the database scan: the cursor is advanced
            // first, and null is returned past the end.
            ++nodeDirCurrentEntry;
            if (nodeDirCurrentEntry <= nodeDirList.Count)
            {
                current = nodeDirList.GetByIndex(nodeDirCurrentEntry - 1) as NodeDirectoryScanData;
            }

            return current;
        }

        public void CloseNodeDirectoryScan()
        {
            // Resets only the node scan; the database list and its cursor are left unchanged.
            nodeDirList.Clear();
            nodeDirCurrentEntry = 0;
        }

        public int SetApplicationContextType()
        {
            // Passes the fixed argument 1 to Module1.sqleSetTypeCtx and returns that call's result
            // code unchanged.
            return Module1.sqleSetTypeCtx(1);
        }

        public void SetDB2CLPEnv()
        {
            // Passes the current process id to Module1.DB2SetCLPEnv_api; nothing is returned, so
            // any outcome of that call is not visible to the caller.
            Module1.DB2SetCLPEnv_api(Module1.GetCurrentProcessId());
        }

        public void InitLog(string folder)
        {
        }

        public void WriteLog(string message)
        {
        }
    }
}
