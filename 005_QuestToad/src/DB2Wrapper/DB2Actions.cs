/*
 * Reads the local DB2 client's node, DCS and database directories through the AdminApi wrapper and
 * exposes them as keyed collections. It also provides monitor objects that attach to an instance
 * to read monitor switches, take snapshots and force applications. DB2NodeCollection scans the
 * node directory first, then scans the database directory into a cached DatabasesCollection. It
 * hands each node the databases whose node name and entry type match it, and databases with a
 * blank node name go to a synthetic node keyed "". Each directory scan is gated on
 * Util.CanUseAdminDll, so the collections stay empty when it is false. Util shares one static
 * AdminApi handle, each scan creates its own AdminApi, and each monitor owns one AdminApi from
 * construction until Dispose.
 */
using System;
using System.Text;
using System.Data;
using System.Reflection;
using System.Collections;
using System.Security.Principal;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Diagnostics;
using Quest.Toad.Util;
using Quest.Toad.DB2;
using Quest.Toad.Exceptions;
using Quest.Data.DB2.Admin;

namespace Quest.Toad.DB2Wrapper
{
    /// <summary>
    /// Supplies fixed error texts for failed command execution; each sentence is passed through
    /// Global.GetString and whatever that lookup returns is handed to the caller.
    /// </summary>
    public sealed class DB2Classes
    {
        public static string CmdClientInstanceError()
        {
            return global::Quest.Toad.Util.Global.GetString("Command execution fails. Unable to determine required DB2 instance name for attach.");
        }

        public static string CmdClientExecError()
        {
            return global::Quest.Toad.Util.Global.GetString("Command execution fails. Unable to route command to DB2 CLP Process.");
        }

        public static string CmdClientStartCLPError()
        {
            return global::Quest.Toad.Util.Global.GetString("Command execution fails. Insufficient authority to start DB2 CLP Process.");           
        }
    }

    public sealed class InitAdminApi
    {
        /// <summary>
        /// The AdminApi created here is dropped when Init returns, so only side effects of
        /// SetApplicationContextType outlast the call. The static constructors of DcsCollection and
        /// DatabasesCollection run this once per type, before first use, when the DLL is usable.
        /// </summary>
        public static void Init()
        {
            AdminApi api = new AdminApi();
            api.SetApplicationContextType();
        } 
    }

    /// <summary>
    /// Numeric protocol codes and their display strings, read by DB2Node.ProtocolType. The last two
    /// constants drive how databases are matched to nodes and how a duplicate node name is keyed.
    /// </summary>
    internal sealed class AdminConstant
    {
        public const int SQL_PROTOCOL_APPC = 0;
        public const string str_SQL_PROTOCOL_APPC = "APPC";

        public const int SQL_PROTOCOL_NETB = 1;
        public const string str_SQL_PROTOCOL_NETB = "NETBIOS";

        public const int SQL_PROTOCOL_APPN = 2;
        public const string str_SQL_PROTOCOL_APPN = "APPN";

        public const int SQL_PROTOCOL_TCPIP = 3;
        public const string str_SQL_PROTOCOL_TCPIP = "TCPIP";

        public const int SQL_PROTOCOL_CPIC = 4;
        public const string str_SQL_PROTOCOL_CPIC = "APPC using CPIC";

        public const int SQL_PROTOCOL_IPXSPX = 5;
        public const string str_SQL_PROTOCOL_IPXSPX = "IPX/SPX";

        public const int SQL_PROTOCOL_LOCAL = 6;
        public const string str_SQL_PROTOCOL_LOCAL = "Local IPC";

        public const int SQL_PROTOCOL_NPIPE = 7;
        public const string str_SQL_PROTOCOL_NPIPE = "Named Pipe";

        public const int SQL_PROTOCOL_SOCKS = 8;
        public const string str_SQL_PROTOCOL_SOCKS = "TCP/IP using SOCKS";

        /// <summary>
        /// Returned by ProtocolType for any code outside 0 to 8, for example 9.
        /// </summary>
        public const string str_SQL_PROTOCOL_UNKNOWN = "Unknown";

        /// <summary>
        /// Compared with Database.EntryType in DB2Node.mapDatabases.
        /// </summary>
        public const int SQL_DBTYPE_REMOTE = 52;
        /// <summary>
        /// Compared with a node's CatalogNodeType both when matching databases and when deciding
        /// whether a duplicate node name gets a "*" suffix.
        /// </summary>
        public const int SQL_NODETYPE_PPC_LOCAL = 36;

    }

    /// <summary>
    /// Static helpers around one shared AdminApi handle, plus DataTable column builders; each
    /// API-backed member returns "" without calling the API when CanUseAdminDll is false.
    /// </summary>
    public sealed class Util
    {
        public Util()
        {
            // The API handle is static, so constructing any Util replaces the handle used by every
            // static call. GetDatabaseCodeset constructs a Util first if no handle exists yet
            // while the DLL is usable.
            if (Util.CanUseAdminDll)
            {
                s_api = new AdminApi();
                s_api.SetApplicationContextType();
            }
        }

        public static bool CanUseAdminDll
        {
            get
            {
                // The methods in this document check this before touching AdminApi, so this one
                // value decides whether any DB2 admin call is made.
                return DatabaseLUWActionOptionsItemIdle.CanCreate;
            }
        }

        public static string GetDatabaseCodeset(string databaseName)
        {
            // The databaseName is passed to the API unchanged; when the DLL is unusable the result
            // is "" rather than an exception.
            if (CanUseAdminDll)
            {
                // The new Util is discarded; only its constructor's side effect of setting s_api
                // is needed.
                if (s_api == null) new Util();
                return s_api.GetDatabaseCodeset(databaseName);
            }
            return "";
        }

        /// <summary>
        /// This instance method does not create the handle itself; it relies on s_api, which
        /// constructing this Util instance sets when the DLL is usable.
        /// </summary>
        public string GetDCSDatabaseName(string databaseAlias)
        {
            if (CanUseAdminDll)
            {
              

                return s_api.GetDCSDatabaseName(databaseAlias);
            }
            return "";
        }

        /// <summary>
        /// Adds a read-only column named after the property, so rows can later be filled by
        /// matching property names; the caption is display text only.
        /// </summary>
        public static void addColumn(DataTable dataTable, Type t, string propertyName, string caption)
        {
            DataColumn dataColumn = new DataColumn();
            dataColumn.DataType = t;
            dataColumn.ColumnName = propertyName;
            dataColumn.Caption = caption;
            dataColumn.ReadOnly = true;
            dataTable.Columns.Add(dataColumn);
        }

        /// <summary>
        /// The column type comes by reflection from the runtime type of o. If o has no public
        /// property named propertyName, GetProperty returns null and reading PropertyType throws
        /// NullReferenceException. Example: a Database and "AliasName" give a string column.
        /// </summary>
        public static void addColumn(DataTable dataTable, object o, string propertyName, string caption)
        {
            DataColumn dataColumn = new DataColumn();
            dataColumn.DataType = o.GetType().GetProperty(propertyName).PropertyType;
            dataColumn.ColumnName = propertyName;
            dataColumn.Caption = caption;
            dataColumn.ReadOnly = true;
            dataTable.Columns.Add(dataColumn);
        }

        #region Private Variables
        /// <summary>
        /// Shared by every Util instance and every static call; replaced each time a Util is
        /// constructed while the DLL is usable.
        /// </summary>
        private static AdminApi s_api;
        #endregion Private Variables
    }

    #region New Stuff

    #region Node

    /// <summary>
    /// One node-directory entry with the databases mapped to it. Each property reads straight from
    /// the scan record given to the constructor, apart from ProtocolType, which maps a code to
    /// text, and the casts on CatalogNodeType and OSType.
    /// </summary>
    [Serializable]
    public sealed class DB2Node
    {
        #region Public Methods

        /// <summary>
        /// Keeps a database only when its NodeName equals this node's name and its entry type
        /// agrees with the node's type. Entry type SQL_DBTYPE_REMOTE pairs with catalog node type
        /// SQL_NODETYPE_PPC_LOCAL, and any other entry type pairs with any other node type.
        /// Example: with two nodes named N1, one of type 36 and one not, an N1 database of entry
        /// type 52 goes only to the first.
        /// </summary>
        internal void mapDatabases(DatabasesCollection databaseCollection)
        {
            foreach (DictionaryEntry dictionaryEntry in databaseCollection)
            {
                Database database = (Database)dictionaryEntry.Value;
                // The comparison uses the raw directory name with no trimming, so both "N1" and
                // its "N1*" twin match a database on N1; the type test below then picks one.
                if (database.NodeName == m_NodeDirectoryData.NodeName)
                {
                    if (((database.EntryType == AdminConstant.SQL_DBTYPE_REMOTE) && (m_NodeDirectoryData.CatalogNodeType == AdminConstant.SQL_NODETYPE_PPC_LOCAL)) ||
                        ((database.EntryType != AdminConstant.SQL_DBTYPE_REMOTE) && (m_NodeDirectoryData.CatalogNodeType != AdminConstant.SQL_NODETYPE_PPC_LOCAL)))
                    {
                        addDatabase(database);
                    }
                }
            }
        }

        /// <summary>
        /// Stores the same Database object that the source collection holds, keyed by alias;
        /// HybridDictionary.Add throws ArgumentException if the alias is already present.
        /// </summary>
        internal void addDatabase(Database database)
        {
            m_DataBasesCollection.addDatabaseEntry(database);
        }

        #endregion Public Methods

        #region Constructors

        public DB2Node(Quest.Data.DB2.Admin.NodeDirectoryScanData nodeDirectoryData)
        {
            m_NodeDirectoryData = nodeDirectoryData;
            // Created without a scan, so it starts empty and is filled only through mapDatabases
            // or addDatabase.
            m_DataBasesCollection = new DatabasesCollection(false,false);
        } 

        #endregion Constructors
        #region Public Properties

        public string NodeName
        {
            get
            {
                return m_NodeDirectoryData.NodeName;
            }
        }

        public string LocalLuName
        {
            get
            {
                return m_NodeDirectoryData.LocalLuName;
            }
        }

        public string PartnerLuName
        {
            get
            {
                return m_NodeDirectoryData.PartnerLuName;
            }
        }

        public string Mode
        {
            get
            {
                return m_NodeDirectoryData.Mode;
            }
        }

        public string Comment
        {
            get
            {
                return m_NodeDirectoryData.Comment;
            }
        }

        public ushort Adapter
        {
            get
            {
                return m_NodeDirectoryData.NetBIOSAdapter;
            }
        }

        public string APPNNetworkID
        {
            get
            {
                return m_NodeDirectoryData.APPNNetworkID;
            }
        }

        public string ProtocolType
        {
            get
            {
                // Cast to int so the switch can use the int constants. Example: 3 gives "TCPIP", 8
                // gives "TCP/IP using SOCKS", and any other value gives "Unknown".
                int protocolType = (int)(m_NodeDirectoryData.ProtocolType);
                switch (protocolType)
                {
                    case AdminConstant.SQL_PROTOCOL_APPC:
                        return AdminConstant.str_SQL_PROTOCOL_APPC;
                    case AdminConstant.SQL_PROTOCOL_NETB:
                        return AdminConstant.str_SQL_PROTOCOL_NETB;
                    case AdminConstant.SQL_PROTOCOL_APPN:
                        return AdminConstant.str_SQL_PROTOCOL_APPN;
                    case AdminConstant.SQL_PROTOCOL_TCPIP:
                        return AdminConstant.str_SQL_PROTOCOL_TCPIP;
                    case AdminConstant.SQL_PROTOCOL_CPIC:
                        return AdminConstant.str_SQL_PROTOCOL_CPIC;
                    case AdminConstant.SQL_PROTOCOL_IPXSPX:
                        return AdminConstant.str_SQL_PROTOCOL_IPXSPX;
                    case AdminConstant.SQL_PROTOCOL_LOCAL:
                        return AdminConstant.str_SQL_PROTOCOL_LOCAL;
                    case AdminConstant.SQL_PROTOCOL_NPIPE:
                        return AdminConstant.str_SQL_PROTOCOL_NPIPE;
                    case AdminConstant.SQL_PROTOCOL_SOCKS:
                        return AdminConstant.str_SQL_PROTOCOL_SOCKS;
                    default:
                        return AdminConstant.str_SQL_PROTOCOL_UNKNOWN;
                }
            }
        }

        public string CPICSymDestName
        {
            get
            {
                return m_NodeDirectoryData.CPICSymDestName;
            }
        }

        public ushort CPICSecurityType
        {
            get
            {
                return m_NodeDirectoryData.CPICSecurityType;
            }
        }

        public string TCPIPHostName
        {
            get
            {
                return m_NodeDirectoryData.TCPIPHostName;
            }
        }

        public string TCPIPServiceName
        {
            get
            {
                return m_NodeDirectoryData.TCPIPServiceName;
            }
        }

        public string IPXSPXFileserverName
        {
            get
            {
                return m_NodeDirectoryData.IPXSPXFileserverName;
            }
        }

        public string IPXSPXObjectName
        {
            get
            {
                return m_NodeDirectoryData.IPXSPXObjectName;
            }
        }


        public string LOCALInstanceName
        {
            get
            {
                return m_NodeDirectoryData.LOCALInstanceName;
            }
        }

        public string ComputerName
        {
            get
            {
                return m_NodeDirectoryData.ComputerName;
            }
        }

        public string SystemName
        {
            get
            {
                return m_NodeDirectoryData.SystemName;
            }
        }

        public string RemoteInstanceName
        {
            get
            {
                return m_NodeDirectoryData.RemoteInstanceName;
            }
        }

        public byte CatalogNodeType
        {
            get
            {
                return (byte)m_NodeDirectoryData.CatalogNodeType;
            }
        }

        public ushort OSType
        {
            get
            {
                return (ushort)m_NodeDirectoryData.OSType;
            }
        }

        public string ChangePasswordLuName
        {
            get
            {
                return m_NodeDirectoryData.ChangePasswordLuName;
            }
        }

        public string TRANSactionProgramName
        {
            get
            {
                return m_NodeDirectoryData.TRANSactionProgramName;
            }
        }

        public string LANAdapterAddress
        {
            get
            {
                return m_NodeDirectoryData.LANAdapterAddress;
            }
        }

        /// <summary>
        /// Builds one "Name value" line per property, each ended by Environment.NewLine, in a fixed
        /// order; the Adapter value is labelled NetBIOSAdapter.
        /// </summary>
        public string AllProperty
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("NodeName {0}{1}", NodeName, Environment.NewLine);
                sb.AppendFormat("LocalLuName {0}{1}", LocalLuName, Environment.NewLine);
                sb.AppendFormat("PartnerLuName {0}{1}", PartnerLuName, Environment.NewLine);
                sb.AppendFormat("Mode {0}{1}", Mode, Environment.NewLine);
                sb.AppendFormat("Comment {0}{1}", Comment, Environment.NewLine);
                sb.AppendFormat("NetBIOSAdapter {0}{1}", Adapter, Environment.NewLine);
                sb.AppendFormat("APPNNetworkID {0}{1}", APPNNetworkID, Environment.NewLine);
                sb.AppendFormat("ProtocolType {0}{1}", ProtocolType, Environment.NewLine);
                sb.AppendFormat("CPICSymDestName {0}{1}", CPICSymDestName, Environment.NewLine);
                sb.AppendFormat("CPICSecurityType {0}{1}", CPICSecurityType, Environment.NewLine);
                sb.AppendFormat("TCPIPHostName {0}{1}", TCPIPHostName, Environment.NewLine);
                sb.AppendFormat("TCPIPServiceName {0}{1}", TCPIPServiceName, Environment.NewLine);
                sb.AppendFormat("IPXSPXFileserverName {0}{1}", IPXSPXFileserverName, Environment.NewLine);
                sb.AppendFormat("IPXSPXObjectName {0}{1}", IPXSPXObjectName, Environment.NewLine);
                sb.AppendFormat("LOCALInstanceName {0}{1}", LOCALInstanceName, Environment.NewLine);
                sb.AppendFormat("ComputerName {0}{1}", ComputerName, Environment.NewLine);
                sb.AppendFormat("SystemName {0}{1}", SystemName, Environment.NewLine);
                sb.AppendFormat("RemoteInstanceName {0}{1}", RemoteInstanceName, Environment.NewLine);
                sb.AppendFormat("CatalogNodeType {0}{1}", CatalogNodeType, Environment.NewLine);
                sb.AppendFormat("OSType {0}{1}", OSType, Environment.NewLine);
                sb.AppendFormat("ChangePasswordLuName {0}{1}", ChangePasswordLuName, Environment.NewLine);
                sb.AppendFormat("TRANSactionProgramName {0}{1}", TRANSactionProgramName, Environment.NewLine);
                sb.AppendFormat("LANAdapterAddress {0}{1}", LANAdapterAddress, Environment.NewLine);
                return sb.ToString();
            }
        }

        #endregion Public Properties

        #region Private Variables

        /// <summary>
        /// Every pass-through property reads this record directly, so a null record makes each of
        /// them throw.
        /// </summary>
        private NodeDirectoryScanData m_NodeDirectoryData;
        private DatabasesCollection m_DataBasesCollection;

        #endregion Private Variables
    }

    /// <summary>
    /// A node directory keyed by node name, with a lazily cached DatabasesCollection. The
    /// constructor and Refresh both run getNodes before mapDatabases, so nodes exist before
    /// databases are handed out to them.
    /// </summary>
    [Serializable]
    public sealed class DB2NodeCollection : ICollection
    {
        #region Private Methods

        /// <summary>
        /// A duplicate name is keyed with "*" appended when the new entry's catalog node type is
        /// SQL_NODETYPE_PPC_LOCAL. Example: N1 of another type followed by N1 of type 36 gives the
        /// keys "N1" and "N1*". Any other duplicate makes Add throw, and getNodes' catch then ends
        /// the read loop, so later entries are not added. DB2Node.NodeName still reports the name
        /// without the suffix.
        /// </summary>
        private void addNodeEntry(NodeDirectoryScanData nodeDirectoryData)
        {
            DB2Node db2Node = new DB2Node(nodeDirectoryData);
            if ((nodeDirectoryData.CatalogNodeType == AdminConstant.SQL_NODETYPE_PPC_LOCAL) && m_NodesList.Contains(nodeDirectoryData.NodeName))
            {
                m_NodesList.Add(nodeDirectoryData.NodeName + "*", db2Node);
            }
            else
            {
                m_NodesList.Add(nodeDirectoryData.NodeName, db2Node);
            }
        }

        /// <summary>
        /// The static lock serializes node-directory scans across all DB2NodeCollection instances.
        /// An exception from OpenNodeDirectoryScan reaches the caller. After the open succeeds, any
        /// exception while reading is swallowed and the finally closes the scan.
        /// </summary>
        private void getNodes(bool includeLDAP)
        {
            if (Util.CanUseAdminDll)
            {
                lock (m_Db2DirectoryLock)
                {
                    AdminApi api = new AdminApi();
                    SqlCommunicationArea sqlCA = new SqlCommunicationArea();
                    int numOfEntries = 0;
                    // numOfEntries comes back through the out parameter and bounds the read loop.
                    api.OpenNodeDirectoryScan(out numOfEntries, includeLDAP, sqlCA);
                    try
                    {
                        for (int i = 0; i < numOfEntries; ++i)
                        {
                            NodeDirectoryScanData nodeData;
                            // A null entry is skipped but still uses up one of the numOfEntries
                            // iterations.
                            if ((nodeData = api.GetNextNodeDirectoryEntry()) != null)
                            {
                                addNodeEntry(nodeData);
                            }
                        }
                    }
                    catch { }
                    finally
                    {
                        api.CloseNodeDirectoryScan();
                    }
                }
            }
        }

        /// <summary>
        /// With databasesScan false nothing is mapped, and every node keeps an empty database
        /// collection. Otherwise each node takes its matches from the cached collection, then
        /// checkForLocal gathers databases with a blank node name. A Database object can therefore
        /// sit both in a node and in the cache.
        /// </summary>
        private void mapDatabases(bool databasesScan, bool includeLDAP)
        {
            if (databasesScan)
            {
                DatabasesCollection databaseCollection = getDatabases(includeLDAP);
                foreach (DictionaryEntry dictionaryEntry in m_NodesList)
                {
                    DB2Node db2Node = (DB2Node)dictionaryEntry.Value;
                    db2Node.mapDatabases(databaseCollection);
                }
                checkForLocal(databaseCollection);
            }
        }
        /// <summary>
        /// Databases whose node name is empty or whitespace are grouped under one synthetic DB2Node
        /// named "". That node is created only when the first such database appears, and it is
        /// added under the key "". Add throws if a node keyed "" already exists.
        /// </summary>
        private void checkForLocal(DatabasesCollection databases)
        {
            NodeDirectoryScanData nddTemp = new NodeDirectoryScanData();
            nddTemp.NodeName = "";
            DB2Node db2NodeLocal = null;
            foreach (DictionaryEntry dictionaryEntry in databases)
            {
                Database database = (Database)dictionaryEntry.Value;
                // A null NodeName would throw on Trim; names such as "   " count as blank.
                if (database.NodeName.Trim().Length==0)
                {
                    if (db2NodeLocal == null)
                    {
                        db2NodeLocal = new DB2Node(nddTemp);
                        m_NodesList.Add(nddTemp.NodeName, db2NodeLocal);
                    }
                    db2NodeLocal.addDatabase(database);
                }
            }
        }

        private DatabasesCollection getDatabases(bool includeLDAP)
        {
            // Reuses the cache unless it is missing or empty, so an empty scan result is rescanned
            // on every call. includeLDAP matters only when a new scan runs; a cached result keeps
            // the flag that built it.
            if ((m_DatabaseCollection == null) || (m_DatabaseCollection.Count == 0))
            {
                m_DatabaseCollection = new DatabasesCollection(true,includeLDAP);
            }
            return m_DatabaseCollection;
        }

        #endregion Private Methods

        #region Constructors

        /// <summary>
        /// When the DLL is unusable the node list is simply empty and no scan runs.
        /// </summary>
        public DB2NodeCollection(bool databasesScan, bool includeLDAP)
        {
            m_NodesList = new HybridDictionary();
            if (Util.CanUseAdminDll)
            {
                getNodes(includeLDAP);
                mapDatabases(databasesScan, includeLDAP);
            }
        }

        #endregion Constructors

        #region Public Methods

        /// <summary>
        /// Clears the cached databases in place, which makes Count zero, so the next getDatabases
        /// call builds a fresh collection with this call's includeLDAP. With databasesScan false
        /// the cache stays empty until the Databases property rescans it with LDAP included.
        /// </summary>
        public void Refresh(bool databasesScan, bool includeLDAP)
        {
            if (m_DatabaseCollection != null)
            {
                m_DatabaseCollection.Clear();
            }
            // The node list is rebuilt from scratch, with suffixes and the synthetic "" node
            // worked out again.
            m_NodesList.Clear();
            if (Util.CanUseAdminDll)
            {
                getNodes(includeLDAP);
                mapDatabases(databasesScan, includeLDAP);
            }
        }

        #endregion Public Methods

        #region ICollection Public Properties

        public bool IsSynchronized
        {
            get
            {
                return m_NodesList.IsSynchronized;
            }
        }

        public int Count
        {
            get
            {
                return m_NodesList.Count;
            }
        }

        public void CopyTo(Array array, int index)
        {
            m_NodesList.CopyTo(array, index);
        }

        public object SyncRoot
        {
            get
            {
                return m_NodesList.SyncRoot;
            }
        }

        #endregion ICollection Public Properties

        #region Public Properties

        /// <summary>
        /// Always asks for LDAP entries, but that only takes effect when the cache is missing or
        /// empty.
        /// </summary>
        public DatabasesCollection Databases
        {
            get
            {
                return getDatabases(true);
            }
        }

        /// <summary>
        /// Keys are node names, or "N*" for a second local-type entry, or "" for the synthetic
        /// node; a missing key yields null.
        /// </summary>
        public DB2Node this[object key]
        {
            get
            {
                return m_NodesList[key] as DB2Node;
            }
        }

        /// <summary>
        /// One block per node, separated by lines of asterisks, in the dictionary's enumeration
        /// order.
        /// </summary>
        public string AllProperty
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("****************************************");
                foreach (DictionaryEntry dictionaryEntry in m_NodesList)
                {
                    DB2Node db2Node = (DB2Node)(((DictionaryEntry)dictionaryEntry).Value);
                    sb.AppendLine(db2Node.AllProperty);
                    sb.AppendLine("****************************************");
                }
                return sb.ToString();
            }
        }

        #endregion Public Properties

        #region IEnumerable Methods

        /// <summary>
        /// Yields DictionaryEntry items whose Value is a DB2Node, which is how the loops in this
        /// class cast them.
        /// </summary>
        public IEnumerator GetEnumerator()
        {
            return m_NodesList.GetEnumerator();
        }

        #endregion IEnumerable Methods

        #region Private Variables

        private HybridDictionary m_NodesList;
        private DatabasesCollection m_DatabaseCollection;
        static private List<int> m_LDAPErrors = new List<int>(new int[] {
            -3260, -3264, -3265,
            -3266, -3267,
            -3268, -3269, -3270,
            -3271, -3276,
            -3279, -3282, -3285
        });
        /// <summary>
        /// Static, so the lock covers every instance's node scan.
        /// </summary>
        static private object m_Db2DirectoryLock = new object();
        #endregion Private Variables
    }
    #endregion Node

    #region Dcs

    /// <summary>
    /// A read-only view of one DCS directory entry; the properties pass through the scan record
    /// given to the constructor.
    /// </summary>
    [Serializable]
    public sealed class Dcs
    {
        #region Public Properties

        public string AllProperty
        {
            get
            {
                // {0} is the line break and {1} to {3} are the values, so each value ends its own
                // line.
                return string.Format("LocalName {1}{0}TargetName {2}{0}Comment {3}{0}",
                                    Environment.NewLine,
                                    LocalName,
                                    TargetName,
                                    Comment);
            }
        }

        public string LocalName
        {
            get
            {
                return m_DcsData.LocalName;
            }
        }

        public string TargetName
        {
            get
            {
                return m_DcsData.TargetName;
            }
        }

        public string Comment
        {
            get
            {
                return m_DcsData.Comment;
            }
        }

        #endregion Public Properties

        #region Constructors

        public Dcs(DcsDirectoryScanData dcsData)
        {
            m_DcsData = dcsData;
        }

        #endregion Constructors

        #region Private Variables

        private DcsDirectoryScanData m_DcsData;

        #endregion Private Variables

    }

    /// <summary>
    /// DCS directory entries keyed by LocalName, filled once at construction; Clear empties the
    /// list and nothing here refills it.
    /// </summary>
    [Serializable]
    public sealed class DcsCollection : ICollection
    {
        #region Static Constructor

        /// <summary>
        /// Runs once per type before first use, calling InitAdminApi.Init when the DLL is usable.
        /// </summary>
        static DcsCollection()
        {
            if (Util.CanUseAdminDll)
            {
                InitAdminApi.Init();
            }
        }

        #endregion Static Constructor

        #region Constructor

        public DcsCollection()
        {
            m_DcsList = new HybridDictionary();
            if (Util.CanUseAdminDll)
            {
                getDcs();
            }
        }

        #endregion Constructor

        #region Internal Method

        /// <summary>
        /// Keeps the first entry for a LocalName and drops later ones without error; two entries
        /// both named DB1 leave only the first.
        /// </summary>
        internal void addDcsEntry(Dcs dcs)
        {
            if (!(m_DcsList.Contains(dcs.LocalName)))
            {
                m_DcsList.Add(dcs.LocalName, dcs);
            }
        }

        #endregion Internal Method

        #region Private Methods

        private void addDcsEntry(DcsDirectoryScanData dcs)
        {
            addDcsEntry(new Dcs(dcs));
        }

        /// <summary>
        /// Creates and attaches an application context first, then checks the SQLCA after each call
        /// so a failure surfaces before the next step. The scan is closed in a finally, and the
        /// context is detached and destroyed in an outer finally even when a check throws. The lock
        /// is on this instance's dictionary, so it only guards fills of the same collection.
        /// </summary>
        private void getDcs()
        {
            if (Util.CanUseAdminDll)
            {
                lock (m_DcsList)
                {
                    AdminApi api = new AdminApi();
                    SqlCommunicationArea sqlCA = new SqlCommunicationArea();
                    int numberOfEntries = 0;
                    IntPtr apiContextNumber = IntPtr.Zero;
                    api.CreateAndAttachToApplicationContext(ref apiContextNumber, sqlCA);
                    try
                    {
                        api.CheckSQLCAErrorMessage(sqlCA);
                        api.OpenDcsScan(out numberOfEntries, sqlCA);
                        try
                        {
                            api.CheckSQLCAErrorMessage(sqlCA);
                            // The array is sized from the count reported by OpenDcsScan;
                            // GetDcsDirectoryEntries then updates numberOfEntries by reference.
                            DcsDirectoryScanData[] dcs = new DcsDirectoryScanData[numberOfEntries];
                            api.GetDcsDirectoryEntries(ref numberOfEntries, dcs, sqlCA);
                            // When the API reports zero entries the array is ignored.
                            if (numberOfEntries != 0)
                            {
                                foreach (DcsDirectoryScanData dcsData in dcs)
                                {
                                    addDcsEntry(dcsData);
                                }
                            }
                        }
                        finally
                        {
                            api.CloseDcsScan(sqlCA);
                        }
                        // Checked after CloseDcsScan, so a failure from closing the scan is
                        // reported.
                        api.CheckSQLCAErrorMessage(sqlCA);
                    }
                    finally
                    {
                        api.DetachAndDestroyApplicationContext(apiContextNumber, sqlCA);
                        // Reports a failure from detaching and destroying the context.
                        api.CheckSQLCAErrorMessage(sqlCA);
                    }
                }
            }
        }

        #endregion Private Methods

        #region Public Properties

        public string AllProperty
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("****************************************");
                foreach (DictionaryEntry dictionaryEntry in m_DcsList)
                {
                    Dcs dcs = (Dcs)(((DictionaryEntry)dictionaryEntry).Value);
                    sb.AppendLine(dcs.AllProperty);
                    sb.AppendLine("****************************************");
                }
                return sb.ToString();
            }
        }

        #endregion Public Properties

        #region Public Methods

        public void Clear()
        {
            m_DcsList.Clear();
        }

        #endregion Public Methods

        #region ICollection Public Properties

        public bool IsSynchronized
        {
            get
            {
                return m_DcsList.IsSynchronized;
            }
        }

        public int Count
        {
            get
            {
                return m_DcsList.Count;
            }
        }

        public void CopyTo(Array array, int index)
        {
            m_DcsList.CopyTo(array, index);
        }

        public object SyncRoot
        {
            get
            {
                return m_DcsList.SyncRoot;
            }
        }

        #endregion ICollection Public Properties

        #region IEnumerable Methods

        public IEnumerator GetEnumerator()
        {
            return m_DcsList.GetEnumerator();
        }

        #endregion IEnumerable Methods

        #region Private Variables

        private HybridDictionary m_DcsList;

        #endregion Private Variables

    }

    #endregion Dcs

    #region Database

    /// <summary>
    /// One database-directory entry; its properties read the scan record, casting EntryType to byte
    /// and AuthenticationType to ushort. AliasName is its key in DatabasesCollection, and NodeName
    /// with EntryType decide which DB2Node receives it.
    /// </summary>
    [Serializable]
    public sealed class Database
    {

        public Database(DatabaseDirectoryScanData nodeDirectoryData)
        {
            m_DatabaseData = nodeDirectoryData;
        }

        #region Public Properties

        public string AllProperty
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendFormat("AliasName {1}{0}", AliasName, Environment.NewLine);
                sb.AppendFormat("DatabaseName {1}{0}", DatabaseName, Environment.NewLine);
                sb.AppendFormat("DrivePath {1}{0}", DrivePath, Environment.NewLine);
                sb.AppendFormat("DatabaseSubdirectory {1}{0}", DatabaseSubdirectory, Environment.NewLine);
                sb.AppendFormat("NodeName {1}{0}", NodeName, Environment.NewLine);
                sb.AppendFormat("Release {1}{0}", Release, Environment.NewLine);
                sb.AppendFormat("Comment {1}{0}", Comment, Environment.NewLine);
                sb.AppendFormat("EntryType {1}{0}", EntryType, Environment.NewLine);
                sb.AppendFormat("AuthenticationType {1}{0}", AuthenticationType, Environment.NewLine);
                sb.AppendFormat("GlobalDatabaseName {1}{0}", GlobalDatabaseName, Environment.NewLine);
                return sb.ToString();
            }
        }

        public string AliasName
        {
            get
            {
                return m_DatabaseData.AliasName;
            }
        }

        public string DatabaseName
        {
            get
            {
                return m_DatabaseData.DatabaseName;
            }
        }

        public string DrivePath
        {
            get
            {
                return m_DatabaseData.DrivePath;
            }
        }

        public string DatabaseSubdirectory
        {
            get
            {
                return m_DatabaseData.DatabaseSubdirectory;
            }
        }

        public string NodeName
        {
            get
            {
                return m_DatabaseData.NodeName;
            }
        }

        public string Release
        {
            get
            {
                return m_DatabaseData.Release;
            }
        }

        public string Comment
        {
            get
            {
                return m_DatabaseData.Comment;
            }
        }

        public byte EntryType
        {
            get
            {
                return (byte)m_DatabaseData.EntryType;
            }
        }

        public ushort AuthenticationType
        {
            get
            {
                return (ushort)m_DatabaseData.AuthenticationType;
            }
        }

        public string GlobalDatabaseName
        {
            get
            {
                return m_DatabaseData.GlobalDatabaseName;
            }
        }

        #endregion Public Properties

        #region Private Variables

        private DatabaseDirectoryScanData m_DatabaseData;

        #endregion Private Variables
    }

    /// <summary>
    /// Database-directory entries keyed by alias. With openDatabasesScan true the constructor fills
    /// the collection from a scan; with false it starts empty and DB2Node fills it through
    /// addDatabaseEntry.
    /// </summary>
    [Serializable]
    public sealed class DatabasesCollection : ICollection
    {

        #region Static Constructors

        /// <summary>
        /// As in DcsCollection, runs Init once per type when the DLL is usable.
        /// </summary>
        static DatabasesCollection()
        {
            if (Util.CanUseAdminDll)
            {
                InitAdminApi.Init();
            }
        }
        #endregion Constructors

        #region Constructors

        public DatabasesCollection(bool openDatabasesScan, bool includeLDAP)
        {
            m_DatabasesList = new HybridDictionary();
            // includeLDAP is ignored when openDatabasesScan is false.
            if (openDatabasesScan)
            {
                getDatabases(includeLDAP);
            }
        }
        #endregion Constructors

        #region Internal Methods

        /// <summary>
        /// HybridDictionary.Add throws ArgumentException on a duplicate alias. During getDatabases
        /// the empty catch swallows that exception and ends the loop, so entries after the
        /// duplicate are not added.
        /// </summary>
        internal void addDatabaseEntry(Database database)
        {
            m_DatabasesList.Add(database.AliasName, database);
        }

        #endregion Internal Methods

        #region Private Methods

        private void addDatabaseEntry(DatabaseDirectoryScanData node)
        {
            addDatabaseEntry(new Database(node));
        }

        /// <summary>
        /// No lock is taken here, unlike the node and DCS scans. The context is created and
        /// attached, then at most numberOfEntries entries are read with nulls skipped. The scan is
        /// closed in a finally, and the context is detached in an outer finally.
        /// </summary>
        private void getDatabases(bool includeLDAP)
        {
            if (Util.CanUseAdminDll)
            {
                AdminApi api = new AdminApi();
                SqlCommunicationArea sqlCA = new SqlCommunicationArea();
                int numberOfEntries = 0;
                IntPtr apiContextNumber = IntPtr.Zero;
                api.CreateAndAttachToApplicationContext(ref apiContextNumber, sqlCA);
                try
                {
                    api.CheckSQLCAErrorMessage(sqlCA);
                    api.OpenDirectoryScan(null, out numberOfEntries, includeLDAP, sqlCA);
                    try
                    {
                        DatabaseDirectoryScanData ddsd;
                        for (int i = 0; i < numberOfEntries; ++i)
                        {
                            if ((ddsd = api.GetNextDatabaseDirectoryEntry()) != null)
                            {
                                addDatabaseEntry(ddsd);
                            }
                        }
                        // Return codes in m_LDAPErrors are not treated as failures, so a scan
                        // ending with one of them keeps the entries already read. Any other code
                        // goes to CheckSQLCAErrorMessage, but an exception it throws is caught by
                        // the empty catch below.
                        if (!(m_LDAPErrors.Contains(sqlCA.ReturnCode)))
                        {
                            api.CheckSQLCAErrorMessage(sqlCA);
                        }
                    }
                    catch { }
                    finally
                    {
                        api.CloseDirectoryScan();
                    }
                }
                finally
                {
                    // Runs even when opening the scan fails. The check after it sits outside the
                    // empty catch, so a failure here reaches the caller.
                    api.DetachAndDestroyApplicationContext(apiContextNumber, sqlCA);
                    api.CheckSQLCAErrorMessage(sqlCA);
                }
            }
        }

        #endregion Private Methods

        #region Public Properties

        public string AllProperty
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                sb.AppendLine("****************************************");
                foreach (DictionaryEntry dictionaryEntry in m_DatabasesList)
                {
                    Database db2Database = (Database)(((DictionaryEntry)dictionaryEntry).Value);
                    sb.AppendLine(db2Database.AllProperty);
                    sb.AppendLine("****************************************");
                }
                return sb.ToString();
            }
        }

        #endregion Public Properties

        #region Public Methods

        public void Clear()
        {
            m_DatabasesList.Clear();
        }

        #endregion Public Methods

        #region ICollection Public Properties

        public bool IsSynchronized
        {
            get
            {
                return m_DatabasesList.IsSynchronized;
            }
        }

        public int Count
        {
            get
            {
                return m_DatabasesList.Count;
            }
        }

        public void CopyTo(Array array, int index)
        {
            m_DatabasesList.CopyTo(array, index);
        }

        public object SyncRoot
        {
            get
            {
                return m_DatabasesList.SyncRoot;
            }
        }

        #endregion ICollection Public Properties

        #region IEnumerable Methods

        public IEnumerator GetEnumerator()
        {
            return m_DatabasesList.GetEnumerator();
        }
        #endregion IEnumerable Methods

        #region Private Variables

        private HybridDictionary m_DatabasesList;
        /// <summary>
        /// Return codes tolerated at the end of a database scan; only getDatabases reads this list.
        /// </summary>
        static private List<int> m_LDAPErrors = new List<int>(new int[] {
            -3260, -3264, -3265,
            -3266, -3267,
            -3268, -3269, -3270,
            -3271, -3276,
            -3279, -3282, -3285
        });

        #endregion Private Variables
    }

    #endregion Database

    #endregion New Stuff

    #region Monitoring Classes

    /// <summary>
    /// Holds one AdminApi attached to the instance serving the given database. Attach runs only in
    /// the constructor. Later operations wrap their calls in AttachToContext and DetachFromContext,
    /// and Dispose ends with AttachToContext then Detach, so callers must call Dispose for Detach
    /// to run.
    /// </summary>
    public class BaseMonitor:IDisposable
    {
        protected AdminApi m_api;
        protected string m_currentDatabase;
        /// <summary>
        /// Bit set from GetMonitorSwitches, tested one bit per switch property; it stays 0 when the
        /// DLL is unusable, so every switch then reads false.
        /// </summary>
        private ushort m_monSwitches;

        /// <summary>
        /// The instance lookup runs before the DLL check and builds a full DB2NodeCollection with
        /// database and LDAP scans on every construction. An AdminApiException from attaching or
        /// reading switches becomes a DatabaseException carrying Global.CurrentConnection; other
        /// exceptions pass through unchanged.
        /// </summary>
        public BaseMonitor(string currdatabase, string username, string password)
        {
            m_currentDatabase = currdatabase;
            // Find node by the database name
            
            string instanceNode = GetInstanceNode(currdatabase);

            if (Util.CanUseAdminDll)
            {
                m_api = new AdminApi();
                try
                {
                    // username and password are used only for this Attach and are not stored.
                    m_api.Attach(instanceNode, username, password);
                    m_monSwitches = m_api.GetMonitorSwitches();
                    // Later methods call AttachToContext on this same m_api before each operation,
                    // so Attach is not repeated.
                    m_api.DetachFromContext();
                }
                catch (AdminApiException e)
                {
                    throw new DatabaseException(e.Message, e.ErrorCode, Global.CurrentConnection, e.InnerException);
                }
            }
        }

        /// <summary>
        /// Compares each entry's trimmed alias with currdatabase exactly and case-sensitively, and
        /// takes the first match's trimmed node name. If nothing matches, or the match has a blank
        /// node name, DB2INSTANCE is used. Example: alias "SAMPLE " with node "" and currdatabase
        /// "SAMPLE" returns DB2INSTANCE.
        /// </summary>
        private static string GetInstanceNode(string currdatabase)
        {
            DB2NodeCollection nodes = new DB2NodeCollection(true, true);
            DatabasesCollection databases = nodes.Databases;
            String foundNode = null;
            String foundDBName = null;
            foreach (DictionaryEntry entry in databases)
            {
                Database database = entry.Value as Database;
                if (database.AliasName.Trim() == currdatabase)
                {
                    foundNode = database.NodeName.Trim();
                    foundDBName = database.DatabaseName.Trim();
                    break;
                }
            }
            if (string.IsNullOrEmpty(foundNode))
            {
                // Null when the variable is not set, and that null is then passed to Attach.
                foundNode = Environment.GetEnvironmentVariable("DB2INSTANCE");
            }
            
            return foundNode;
        }

        public Boolean UOWSwitchOn
        {
            // Each switch property tests one bit of m_monSwitches. Example: a value of 18 sets
            // bits 2 and 16, so StatementSwitchOn and LockSwitchOn are true and the others false.
            get { return (m_monSwitches & 1) != 0; }
        }

        public Boolean StatementSwitchOn
        {
            get { return (m_monSwitches & 2) != 0; }
        }

        public Boolean TableSwitchOn
        {
            get { return (m_monSwitches & 4) != 0; }
        }

        public Boolean BufferpoolSwitchOn
        {
            get { return (m_monSwitches & 8) != 0; }
        }

        public Boolean LockSwitchOn
        {
            get { return (m_monSwitches & 16) != 0; }
        }

        public Boolean SortSwitchOn
        {
            get { return (m_monSwitches & 32) != 0; }
        }

        public Boolean TimestampSwitchOn
        {
            get { return (m_monSwitches & 64) != 0; }
        }

        /// <summary>
        /// Does nothing when m_api is null, which covers an unusable DLL and a second Dispose,
        /// since the field is cleared here. AttachToContext comes before Detach, matching the
        /// bracketing used by the monitor calls.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (m_api != null)
                {
                    m_api.AttachToContext();
                    m_api.Detach();
                    m_api = null;
                }
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }
    }

    /// <summary>
    /// Adds application snapshots and forcing applications on top of the attachment made by
    /// BaseMonitor.
    /// </summary>
    public sealed class ApplicationMonitor:BaseMonitor
    {

        public ApplicationMonitor(string currdatabase, string username, string password)
            : base(currdatabase, username, password)
        { }

        /// <summary>
        /// Returns null without calling the API when the DLL is unusable; otherwise returns the
        /// snapshot text, with the call bracketed by AttachToContext and DetachFromContext.
        /// </summary>
        public string GetApplicationSnapshot()
        {
            string data = null;
            try
            {
                if (Util.CanUseAdminDll)
                {
                    m_api.AttachToContext();
                    data = m_api.GetApplicationSnapshot();
                    m_api.DetachFromContext();
                }
            }
            catch(AdminApiException e)
            {
                throw new DatabaseException(e.Message, e.ErrorCode, Global.CurrentConnection, e.InnerException);
            }
            return data;
        }


        /// <summary>
        /// The agent ids go to the API as given. The SQLCA is checked only after DetachFromContext,
        /// so the context is released before a failure is raised.
        /// </summary>
        public void ForceApplication(uint[] agent_id)
        {
            uint[] agentIds = agent_id;
            try
            {
                if (Util.CanUseAdminDll)
                {
                    SqlCommunicationArea sqlca = new SqlCommunicationArea();
                    m_api.AttachToContext();
                    m_api.ForceApplication(agentIds, sqlca);
                    m_api.DetachFromContext();
                    m_api.CheckSQLCAErrorMessage(sqlca);
                }
            }
            catch (AdminApiException e)
            {
                // A positive ErrorCode, say 5, becomes DatabaseException; zero or negative, say
                // -1, rethrows the AdminApiException itself.
                if (e.ErrorCode > 0)
                {
                    throw new DatabaseException(e.Message, e.ErrorCode, Global.CurrentConnection, e.InnerException);
                }
                throw e;
            }
        }


    }

    /// <summary>
    /// Takes database snapshots for the database name given to the constructor.
    /// </summary>
    public sealed class DatabaseMonitor:BaseMonitor
    {
        public DatabaseMonitor(string currdatabase,string username, string password):
            base(currdatabase,username,password)
        { }

        /// <summary>
        /// The snapshot is taken for m_currentDatabase exactly as passed in, untrimmed; null is
        /// returned when the DLL is unusable.
        /// </summary>
        public string GetDatabaseSnapshot()
        {
            string data = null;
            try
            {
                if (Util.CanUseAdminDll)
                {
                    m_api.AttachToContext();
                    data = m_api.GetDatabaseSnapshot(m_currentDatabase);
                    m_api.DetachFromContext();
                }
            }
            catch (AdminApiException e)
            {
                throw new DatabaseException(e.Message, e.ErrorCode, Global.CurrentConnection, e.InnerException);
            }
            return data;
        }
    }
    #endregion Monitoring Classes
}
