/*
 * Wraps the client's native admin and CLI calls behind managed methods. Every call fills a fresh
 * native sqlca, which is then either copied into the caller's SqlCommunicationArea, leaving the
 * caller to check it (for instance with CheckSQLCAErrorMessage), or turned into an
 * AdminApiException by ThrowOnError. Attach keeps its own application context in attachContext,
 * and AttachToContext, DetachFromContext and Detach reuse it, so Attach must run first. Directory
 * scans read every entry up front into lists kept on the instance, and the DCS scan likewise keeps
 * its entries until CloseDcsScan. Configuration reads and writes go through ConfigToken, which
 * maps a parameter name to its token and value type; snapshots and query results come back as XML
 * text.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml;
using DB2AdminNative;

namespace Quest.Data.DB2.Admin
{
    /// <summary>
    /// The members the wrapper library calls: each hands on to the DB2 client's admin API (Module1)
    /// and reports the client's SQLCA either in the caller's SqlCommunicationArea or as an
    /// AdminApiException.
    /// </summary>
    public partial class AdminApi
    {
        // Structure versions and option values of the client's headers.
        private const uint db2Version970 = 9070000;
        /// <summary>
        /// These values go straight to the native calls as raw numbers, so they must keep matching
        /// the client's headers.
        /// </summary>
        private const int SQL_CTX_BEGIN_ALL = 2;
        private const int SQL_CTX_END_ALL = 2;
        private const ushort SQL_CONNECT_NODE = 7;
        private const ushort SQL_ATTACH_NODE = 8;
        private const ushort SQL_ASYNCH = 0;
        private const uint db2CfgDatabase = 1;
        private const uint db2CfgDatabaseManager = 2;
        private const uint db2CfgImmediate = 4;
        private const uint db2CfgDelayed = 8;
        private const uint db2CfgGetDefaults = 64;
        private const int SQLM_NUM_GROUPS = 7;
        private const uint SQLM_HOLD = 2;
        private const uint SQLMA_DBASE = 2;
        private const uint SQLMA_APPLINFO_ALL = 11;
        private const uint SQLM_CLASS_DEFAULT = 0;
        private const int SQLM_CURRENT_NODE = -1;
        private const uint SQLM_TYPE_HEADER = 1;
        private const uint SQLM_TYPE_STRING = 50;
        private const uint DB2UTILCTRL_PRIORITY_ATTRIB = 1;
        private const short SQL_HANDLE_ENV = 1;
        private const short SQL_HANDLE_DBC = 2;
        private const short SQL_HANDLE_STMT = 3;
        private const short SQL_NTS = -3;
        private const short SQL_NO_DATA = 100;
        private const short SQL_C_CHAR = 1;
        private const int SQL_NULL_DATA = -1;

        /// <summary>Application context made by Attach; AttachToContext and DetachFromContext use it.</summary>
        private IntPtr attachContext = IntPtr.Zero;
        /// <summary>
        /// Set only after the attach call succeeds and cleared before the detach call, so Detach
        /// never issues a second detach even when the first one reports an error.
        /// </summary>
        private bool attached;
        /// <summary>
        /// Null before OpenDcsScan and after CloseDcsScan; in that state GetDcsDirectoryEntries
        /// hands out nothing.
        /// </summary>
        private List<DcsDirectoryScanData> dcsEntries;

        #region SQLCA

        /// <summary>
        /// A null target makes the copy a no-op, which is how callers that pass no area get no
        /// report. Otherwise each fixed-size native field becomes a managed string or array, and
        /// trailing NULs are trimmed from the text fields.
        /// </summary>
        private static unsafe void CopySqlca(ref sqlca ca, SqlCommunicationArea target)
        {
            if (target == null)
            {
                return;
            }
            fixed (sqlca* p = &ca)
            {
                target.sqlcaid = new string(p->sqlcaid, 0, 8).TrimEnd('\0');
                target.sqlcabc = p->sqlcabc;
                target.sqlcode = p->sqlcode;
                target.sqlerrml = p->sqlerrml;
                // sqlerrml gives the token length; the clamp keeps the copy inside the 70-byte
                // field, so 90 copies 70 characters and a negative value copies none.
                target.sqlerrmc = new string(p->sqlerrmc, 0, Math.Max(0, Math.Min((int)p->sqlerrml, 70)));
                target.sqlerrp = new string(p->sqlerrp, 0, 8).TrimEnd('\0');
                target.sqlerrd = new int[6];
                for (int i = 0; i < 6; i++)
                {
                    target.sqlerrd[i] = p->sqlerrd[i];
                }
                // The warning flags stay one string, so each flag keeps its position; only
                // trailing NULs are removed.
                target.sqlwarn = new string(p->sqlwarn, 0, 11).TrimEnd('\0');
                target.sqlstate = new string(p->sqlstate, 0, 5).TrimEnd('\0');
            }
        }

        /// <summary>The client's message text for an SQLCA, or the bare SQL code when it gives none.</summary>
        private static string GetSqlcaMessage(ref sqlca ca)
        {
            // The call formats the client's message into this buffer, and its return is taken as
            // the text length. Zero or less falls back to the code form: sqlcode -204 gives
            // SQL204N and +100 gives SQL100W.
            byte[] buffer = new byte[1024];
            int length = Module1.sqlaintp_api(buffer, (short)buffer.Length, 0, ref ca);
            if (length > 0)
            {
                // Trailing NULs, line breaks and spaces are cut so the message ends cleanly inside
                // an exception.
                return Encoding.Default.GetString(buffer, 0, length).TrimEnd('\0', '\r', '\n', ' ');
            }
            return "SQL" + Math.Abs(ca.sqlcode).ToString(CultureInfo.InvariantCulture) + (ca.sqlcode < 0 ? "N" : "W");
        }

        /// <summary>Throws an AdminApiException when the client reported an error (a negative SQL code).</summary>
        private static void ThrowOnError(ref sqlca ca)
        {
            // Only negative codes throw; positive warnings such as +100 pass silently.
            if (ca.sqlcode < 0)
            {
                // A fresh area is filled first so the exception carries the same decoded fields a
                // caller would see. The message tokens are split on character 0xFF, so two tokens
                // joined by that character become two entries.
                SqlCommunicationArea area = new SqlCommunicationArea();
                CopySqlca(ref ca, area);
                throw new AdminApiException(GetSqlcaMessage(ref ca), area.sqlcode,
                    (area.sqlerrmc ?? string.Empty).Split((char)0xFF), area.sqlerrml, area.sqlerrp,
                    area.sqlerrd, area.sqlwarn, area.sqlstate);
            }
        }

        /// <summary>
        /// Throws an AdminApiException when the communication area holds an error (a negative
        /// SQL code); warnings pass.
        /// </summary>
        public void CheckSQLCAErrorMessage(SqlCommunicationArea sqlCA)
        {
            // A null area or a code of zero or more returns without effect, so callers may pass an
            // area after any call.
            if (sqlCA == null || sqlCA.sqlcode >= 0)
            {
                return;
            }
            string[] tokens = (sqlCA.sqlerrmc ?? string.Empty).Split((char)0xFF);
            // Unlike GetSqlcaMessage, this builds the text from the managed fields alone: code
            // -1035 with state 57019 gives "SQL1035N  SQLSTATE=57019".
            string message = "SQL" + Math.Abs(sqlCA.sqlcode).ToString(CultureInfo.InvariantCulture) + "N";
            if (!string.IsNullOrEmpty(sqlCA.sqlstate))
            {
                message += "  SQLSTATE=" + sqlCA.sqlstate;
            }
            throw new AdminApiException(message, sqlCA.sqlcode, tokens, sqlCA.sqlerrml, sqlCA.sqlerrp,
                sqlCA.sqlerrd, sqlCA.sqlwarn, sqlCA.sqlstate);
        }

        #endregion

        #region Contexts, attach and partitions

        /// <summary>
        /// The new context is written back through the ref parameter and belongs to the caller, who
        /// ends it with DetachAndDestroyApplicationContext; errors are only copied into sqlCA,
        /// never thrown.
        /// </summary>
        public void CreateAndAttachToApplicationContext(ref IntPtr applicationContext, SqlCommunicationArea sqlCA)
        {
            sqlca ca = new sqlca();
            Module1.sqleBeginCtx(ref applicationContext, SQL_CTX_BEGIN_ALL, IntPtr.Zero, ref ca);
            CopySqlca(ref ca, sqlCA);
        }

        /// <summary>
        /// The handle is taken by value here, so the caller's copy still holds the old value after
        /// the context ends.
        /// </summary>
        public void DetachAndDestroyApplicationContext(IntPtr applicationContext, SqlCommunicationArea sqlCA)
        {
            sqlca ca = new sqlca();
            Module1.sqleEndCtx(ref applicationContext, SQL_CTX_END_ALL, IntPtr.Zero, ref ca);
            CopySqlca(ref ca, sqlCA);
        }

        /// <summary>Makes an application context of its own and attaches to the instance in it.</summary>
        public void Attach(string instance, string userName, string password)
        {
            sqlca ca = new sqlca();
            // The context is made only once per instance; a second Attach reuses it and repeats
            // only the attach call.
            if (attachContext == IntPtr.Zero)
            {
                Module1.sqleBeginCtx(ref attachContext, SQL_CTX_BEGIN_ALL, IntPtr.Zero, ref ca);
                ThrowOnError(ref ca);
            }
            // A fresh sqlca keeps a result left by sqleBeginCtx out of the attach check. An empty
            // user name sends null for both user and password, so the password is ignored then.
            ca = new sqlca();
            Module1.sqleatin_api(instance, string.IsNullOrEmpty(userName) ? null : userName,
                string.IsNullOrEmpty(userName) ? null : password, ref ca);
            ThrowOnError(ref ca);
            attached = true;
        }

        /// <summary>Detaches from the instance and ends the context Attach made; nothing to do when not attached.</summary>
        public void Detach()
        {
            // Returns early only when neither an attachment nor a context is left, so a failed
            // Attach that did make a context is still cleaned up here.
            if (!attached && attachContext == IntPtr.Zero)
            {
                return;
            }
            sqlca ca = new sqlca();
            if (attached)
            {
                attached = false;
                Module1.sqledtin_api(ref ca);
            }
            if (attachContext != IntPtr.Zero)
            {
                // Ending the context uses its own sqlca and is not checked, so its result never
                // replaces the detach result thrown below. The context is ended even when the
                // detach failed.
                sqlca endCa = new sqlca();
                Module1.sqleEndCtx(ref attachContext, SQL_CTX_END_ALL, IntPtr.Zero, ref endCa);
                attachContext = IntPtr.Zero;
            }
            // Thrown last, after both the flag and the context are cleared, so the object is left
            // detached either way.
            ThrowOnError(ref ca);
        }

        /// <summary>
        /// Does nothing before Attach has made a context; otherwise it binds the calling thread to
        /// that context, so later calls on this thread use the attachment.
        /// </summary>
        public void AttachToContext()
        {
            if (attachContext == IntPtr.Zero)
            {
                return;
            }
            sqlca ca = new sqlca();
            Module1.sqleAttachToCtx(attachContext, IntPtr.Zero, ref ca);
            ThrowOnError(ref ca);
        }

        /// <summary>
        /// The counterpart of AttachToContext, and also a no-op when no context exists.
        /// </summary>
        public void DetachFromContext()
        {
            if (attachContext == IntPtr.Zero)
            {
                return;
            }
            sqlca ca = new sqlca();
            Module1.sqleDetachFromCtx(attachContext, IntPtr.Zero, ref ca);
            ThrowOnError(ref ca);
        }

        /// <summary>Sends later connects and attaches to the given database partition (SET CLIENT).</summary>
        public void SetNode(ushort node, SqlCommunicationArea sqlCA)
        {
            SetClientNode(node, sqlCA);
        }

        /// <summary>Points connects and attaches back to the given (catalog) partition.</summary>
        public void ResetNode(ushort node, SqlCommunicationArea sqlCA)
        {
            SetClientNode(node, sqlCA);
        }

        /// <summary>
        /// Both settings carry the same partition, so connects and attaches go to one partition.
        /// The result is copied into sqlCA rather than thrown.
        /// </summary>
        private static void SetClientNode(ushort node, SqlCommunicationArea sqlCA)
        {
            sqle_conn_setting[] settings = new sqle_conn_setting[2];
            settings[0].type = SQL_CONNECT_NODE;
            settings[0].value = node;
            settings[1].type = SQL_ATTACH_NODE;
            settings[1].value = node;
            sqlca ca = new sqlca();
            Module1.sqlesetc_api(settings, (ushort)settings.Length, ref ca);
            CopySqlca(ref ca, sqlCA);
        }

        #endregion

        #region Directories

        /// <summary>Reads the system (or given) database directory into the list GetNextDatabaseDirectoryEntry walks.</summary>
        public unsafe void OpenDirectoryScan(string path, out int numberOfEntries, bool includeLDAP, SqlCommunicationArea sqlCA)
        {
            // The output count, the list and the cursor are reset before the native call, so a
            // failed open reports zero entries instead of the previous scan's.
            numberOfEntries = 0;
            dbDirList.Clear();
            dbDirCurrentEntry = 0;
            sqlca ca = new sqlca();
            ushort handle;
            ushort count;
            // On an error no handle was opened, so the return below comes before the try block and
            // its close.
            Module1.sqledosd_api(path, out handle, out count, ref ca);
            CopySqlca(ref ca, sqlCA);
            if (ca.sqlcode < 0)
            {
                return;
            }
            try
            {
                // Entries are fetched one by one up to the reported count. A failing fetch or a
                // null entry stops the loop and copies its sqlca out, and the entries read so far
                // are kept.
                for (int i = 0; i < count; i++)
                {
                    IntPtr entry;
                    Module1.sqledgne_api(handle, out entry, ref ca);
                    if (ca.sqlcode < 0 || entry == IntPtr.Zero)
                    {
                        CopySqlca(ref ca, sqlCA);
                        break;
                    }
                    // Each fixed-width character field is copied with its own width, for example 8
                    // for the alias and 215 for the drive path.
                    sqledinfo* info = (sqledinfo*)entry;
                    DatabaseDirectoryScanData data = new DatabaseDirectoryScanData();
                    data.AliasName = arrayToString(info->alias, 8);
                    data.DatabaseName = arrayToString(info->dbname, 8);
                    data.DrivePath = arrayToString(info->drive, 215);
                    data.DatabaseSubdirectory = arrayToString(info->intname, 8);
                    data.NodeName = arrayToString(info->nodename, 8);
                    data.Release = arrayToString(info->dbtype, 20);
                    data.Comment = arrayToString(info->comment, 30);
                    data.CodePageOfComment = info->com_codepage;
                    data.EntryType = info->type;
                    data.AuthenticationType = info->authentication;
                    data.GlobalDatabaseName = arrayToString(info->glbdbname, 255);
                    data.DceKerberosPrincipalName = arrayToString(info->dceprincipal, 1024);
                    data.CatalogNodeNumber = info->cat_nodenum;
                    data.NodeNumber = info->nodenum;
                    // Keyed by alias, so a later entry with the same alias replaces the earlier
                    // one, and the count below can be smaller than the native count.
                    dbDirList[data.AliasName] = data;
                }
            }
            finally
            {
                sqlca closeCa = new sqlca();
                // The scan is closed in every case, even after a failed fetch; the close result
                // goes to its own sqlca and is not reported.
                Module1.sqledcls_api(handle, ref closeCa);
            }
            numberOfEntries = dbDirList.Count;
        }

        /// <summary>Reads the node directory into the list GetNextNodeDirectoryEntry walks.</summary>
        public unsafe void OpenNodeDirectoryScan(out int numberOfEntries, bool includeLDAP, SqlCommunicationArea sqlCA)
        {
            numberOfEntries = 0;
            // As in OpenDirectoryScan, the list, cursor and count are cleared first so a failed
            // open reports zero entries.
            nodeDirList.Clear();
            nodeDirCurrentEntry = 0;
            sqlca ca = new sqlca();
            ushort handle;
            ushort count;
            Module1.sqlenops_api(out handle, out count, ref ca);
            CopySqlca(ref ca, sqlCA);
            if (ca.sqlcode < 0)
            {
                return;
            }
            try
            {
                for (int i = 0; i < count; i++)
                {
                    IntPtr entry;
                    Module1.sqlengne_api(handle, out entry, ref ca);
                    if (ca.sqlcode < 0 || entry == IntPtr.Zero)
                    {
                        CopySqlca(ref ca, sqlCA);
                        break;
                    }
                    sqleninfo* info = (sqleninfo*)entry;
                    NodeDirectoryScanData data = new NodeDirectoryScanData();
                    data.NodeName = arrayToString(info->nodename, 8);
                    data.LocalLuName = arrayToString(info->local_lu, 8);
                    data.PartnerLuName = arrayToString(info->partner_lu, 8);
                    data.Mode = arrayToString(info->mode, 8);
                    data.Comment = arrayToString(info->comment, 30);
                    data.CodePageOfComment = info->com_codepage;
                    data.NetBIOSAdapter = info->adapter;
                    data.APPNNetworkID = arrayToString(info->networkid, 8);
                    data.ProtocolType = info->protocol;
                    data.CPICSymDestName = arrayToString(info->sym_dest_name, 8);
                    data.CPICSecurityType = info->security_type;
                    data.TCPIPHostName = arrayToString(info->hostname, 255);
                    data.TCPIPServiceName = arrayToString(info->service_name, 14);
                    data.IPXSPXFileserverName = arrayToString(info->fileserver, 48);
                    data.IPXSPXObjectName = arrayToString(info->objectname, 48);
                    data.LOCALInstanceName = arrayToString(info->instance_name, 8);
                    data.ComputerName = arrayToString(info->computername, 15);
                    data.SystemName = arrayToString(info->system_name, 21);
                    data.RemoteInstanceName = arrayToString(info->remote_instname, 8);
                    data.CatalogNodeType = info->catalog_node_type;
                    data.OSType = info->os_type;
                    data.ChangePasswordLuName = arrayToString(info->chgpwd_lu, 8);
                    data.TRANSactionProgramName = arrayToString(info->transpn, 64);
                    data.LANAdapterAddress = arrayToString(info->lanaddr, 12);
                    // Keyed by node name, so a duplicate name keeps the last entry read.
                    nodeDirList[data.NodeName] = data;
                }
            }
            finally
            {
                sqlca closeCa = new sqlca();
                // Closed in every case, and the close result is discarded.
                Module1.sqlencls_api(handle, ref closeCa);
            }
            numberOfEntries = nodeDirList.Count;
        }

        public unsafe void OpenDcsScan(out int numberOfEntries, SqlCommunicationArea sqlCA)
        {
            sqlca ca = new sqlca();
            short count;
            // On an error the count is treated as zero, and only an empty list is kept.
            Module1.sqlegdst_api(out count, ref ca);
            CopySqlca(ref ca, sqlCA);
            numberOfEntries = ca.sqlcode < 0 ? 0 : count;
            // Replaced on every call, so entries from an earlier scan are dropped even when this
            // one fails.
            dcsEntries = new List<DcsDirectoryScanData>();
            if (numberOfEntries > 0)
            {
                // got goes in as the array size and comes back as the number actually filled;
                // together with the array length it bounds the copy loop.
                short got = (short)numberOfEntries;
                sql_dir_entry[] entries = new sql_dir_entry[numberOfEntries];
                Module1.sqlegdgt_api(ref got, entries, ref ca);
                CopySqlca(ref ca, sqlCA);
                for (int i = 0; i < got && i < entries.Length; i++)
                {
                    // fixed pins the array element so its inline character buffers can be read
                    // through a pointer.
                    fixed (sql_dir_entry* e = &entries[i])
                    {
                        DcsDirectoryScanData data = new DcsDirectoryScanData();
                        data.LocalName = arrayToString(e->ldb, 8);
                        data.TargetName = arrayToString(e->tdb, 18);
                        data.Comment = arrayToString(e->comment, 30);
                        dcsEntries.Add(data);
                    }
                }
            }
        }

        /// <summary>Hands out the entries OpenDcsScan read, at most numberOfEntries; numberOfEntries becomes the count given.</summary>
        public void GetDcsDirectoryEntries(ref int numberOfEntries, DcsDirectoryScanData[] entries, SqlCommunicationArea sqlCA)
        {
            int count = 0;
            if (dcsEntries != null && entries != null)
            {
                // Stops at the smallest of the requested count, the array length and the stored
                // entries. Asking for 10 with an array of 5 and 3 entries stored gives 3. Entries
                // are always handed out from the start, not from a cursor.
                for (; count < numberOfEntries && count < entries.Length && count < dcsEntries.Count; count++)
                {
                    entries[count] = dcsEntries[count];
                }
            }
            numberOfEntries = count;
        }

        public void CloseDcsScan(SqlCommunicationArea sqlCA)
        {
            // The list is dropped before the native close, so the entries are gone even if closing
            // fails.
            dcsEntries = null;
            sqlca ca = new sqlca();
            Module1.sqlegdcl_api(ref ca);
            CopySqlca(ref ca, sqlCA);
        }

        /// <summary>The target database name the DCS directory gives for a local alias ("" when it has none).</summary>
        public unsafe string GetDCSDatabaseName(string databaseAlias)
        {
            sql_dir_entry entry = new sql_dir_entry();
            // The alias is upper-cased and cut to 8 bytes to fill the fixed local-name field, so
            // "mydb" looks up "MYDB" and longer aliases are truncated.
            byte[] alias = Encoding.Default.GetBytes((databaseAlias ?? string.Empty).ToUpperInvariant());
            for (int i = 0; i < alias.Length && i < 8; i++)
            {
                entry.ldb[i] = (sbyte)alias[i];
            }
            sqlca ca = new sqlca();
            Module1.sqlegdge_api(ref entry, ref ca);
            // Any negative code gives an empty string rather than an exception.
            if (ca.sqlcode < 0)
            {
                return "";
            }
            return arrayToString(entry.tdb, 18);
        }

        #endregion

        #region Configuration

        /// <summary>The database's code set, read from its configuration.</summary>
        public string GetDatabaseCodeset(string databaseName)
        {
            // CODESET is looked up among the database tokens and read as its current value. A
            // failing read throws through ReadConfigValue.
            ConfigToken codeset = ConfigToken.Find("CODESET", false);
            return ReadConfigValue(codeset, databaseName, db2CfgDatabase | db2CfgImmediate);
        }

        public string GetDBMParameterList(Array version)
        {
            // A null database name makes ConfigToXml read the database manager configuration.
            return ConfigToXml(ConfigToken.All(true), null);
        }

        public string GetDBMParameter(Array version, string parameterName)
        {
            return ConfigToXml(new ConfigToken[] { ConfigToken.Find(parameterName, true) }, null);
        }

        public string GetDBParameterList(string databaseAlias, string userName, string password, Array version)
        {
            // Only the alias is passed on; ConfigToXml reads every database token's values from
            // that database's configuration.
            return ConfigToXml(ConfigToken.All(false), databaseAlias);
        }

        public string GetDBParameter(string databaseAlias, string userName, string password, Array version, string parameterName)
        {
            return ConfigToXml(new ConfigToken[] { ConfigToken.Find(parameterName, false) }, databaseAlias);
        }

        public void SetDBParameters(string databaseName, string userName, string password, Array version, ConfigurationParameterSetInfo[] parameters)
        {
            SetConfig(parameters, databaseName);
        }

        public void SetDBMParameters(Array version, ConfigurationParameterSetInfo[] parameters)
        {
            SetConfig(parameters, null);
        }

        /// <summary>Writes each parameter with db2CfgSet, immediately or as a delayed change as the caller marked it.</summary>
        private static void SetConfig(ConfigurationParameterSetInfo[] parameters, string databaseName)
        {
            // Null or empty input returns before any native memory is allocated.
            if (parameters == null || parameters.Length == 0)
            {
                return;
            }
            // One native copy of the database name is shared by every item and freed once at the
            // end; null selects the database manager configuration.
            IntPtr dbname = databaseName == null ? IntPtr.Zero : Marshal.StringToHGlobalAnsi(databaseName);
            List<IntPtr> values = new List<IntPtr>();
            try
            {
                foreach (ConfigurationParameterSetInfo p in parameters)
                {
                    // The known list only decides the value type, and a name missing from it is
                    // written as text. The token actually sent is the caller's ParamToken.
                    ConfigToken known = ConfigToken.Find(p.ParamName, databaseName == null);
                    db2CfgParam[] item = new db2CfgParam[1];
                    item[0].token = p.ParamToken;
                    item[0].ptrvalue = ToNativeValue(known == null ? ConfigToken.Kind.Text : known.Type, p.ParamValue);
                    // Recorded as soon as it is made, so the finally block frees it whether or not
                    // the set call throws.
                    values.Add(item[0].ptrvalue);
                    item[0].flags = ParseFlags(p.ParamFlags);
                    // The one-item array is pinned so the native struct can hold its address
                    // during the call.
                    GCHandle pin = GCHandle.Alloc(item, GCHandleType.Pinned);
                    try
                    {
                        db2Cfg cfg = new db2Cfg();
                        // Each parameter gets its own call, so an error thrown for one leaves the
                        // earlier ones already applied.
                        cfg.numItems = 1;
                        cfg.paramArray = pin.AddrOfPinnedObject();
                        // Scope comes from whether a database name was given, and timing from
                        // ParamDelayed: a database parameter marked delayed sends db2CfgDatabase |
                        // db2CfgDelayed = 1 | 8 = 9.
                        cfg.flags = (databaseName == null ? db2CfgDatabaseManager : db2CfgDatabase)
                            | (p.ParamDelayed ? db2CfgDelayed : db2CfgImmediate);
                        cfg.dbname = dbname;
                        cfg.dbpartitionnum = -1;
                        cfg.member = -1;
                        sqlca ca = new sqlca();
                        Module1.db2CfgSet(db2Version970, ref cfg, ref ca);
                        ThrowOnError(ref ca);
                    }
                    finally
                    {
                        pin.Free();
                    }
                }
            }
            finally
            {
                foreach (IntPtr v in values)
                {
                    Marshal.FreeHGlobal(v);
                }
                if (dbname != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(dbname);
                }
            }
        }

        /// <summary>
        /// Flags arrive as text, and anything that does not parse as an unsigned integer becomes 0:
        /// "2" gives 2 and "abc" gives 0.
        /// </summary>
        private static uint ParseFlags(string flags)
        {
            uint value;
            return uint.TryParse(flags, NumberStyles.Integer, CultureInfo.InvariantCulture, out value) ? value : 0;
        }

        /// <summary>Current, delayed and default value of each parameter, in the LogicalGrouping/Data form the collection reads.</summary>
        private static string ConfigToXml(ConfigToken[] tokens, string databaseName)
        {
            // A null database name reads database manager values; otherwise the values come from
            // that database.
            uint scope = databaseName == null ? db2CfgDatabaseManager : db2CfgDatabase;
            StringBuilder sb = new StringBuilder();
            using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
            {
                writer.WriteStartElement("LogicalGrouping");
                foreach (ConfigToken token in tokens)
                {
                    // Find returns null for unknown names, and those are skipped, so an unknown
                    // parameter yields an empty LogicalGrouping element.
                    if (token == null)
                    {
                        continue;
                    }
                    writer.WriteStartElement("Data");
                    writer.WriteAttributeString("Name", token.Name);
                    writer.WriteAttributeString("Token", token.Token.ToString(CultureInfo.InvariantCulture));
                    // Each parameter takes three native reads, each with the scope plus one timing
                    // flag; database manager defaults use 2 | 64 = 66. Any failing read throws,
                    // and no partial XML is returned.
                    writer.WriteAttributeString("CurrentValue", ReadConfigValue(token, databaseName, scope | db2CfgImmediate));
                    writer.WriteAttributeString("DelayedValue", ReadConfigValue(token, databaseName, scope | db2CfgDelayed));
                    writer.WriteAttributeString("DefaultValue", ReadConfigValue(token, databaseName, scope | db2CfgGetDefaults));
                    writer.WriteAttributeString("Modifiable", token.Modifiable ? "Yes" : "No");
                    writer.WriteEndElement();
                }
                writer.WriteEndElement();
            }
            return sb.ToString();
        }

        private static string ReadConfigValue(ConfigToken token, string databaseName, uint flags)
        {
            if (token == null)
            {
                return string.Empty;
            }
            // The whole buffer is zeroed before the call, so a text value shorter than the buffer
            // ends in a NUL and number reads see no leftover bytes.
            IntPtr value = Marshal.AllocHGlobal(ConfigToken.ValueSize);
            IntPtr dbname = databaseName == null ? IntPtr.Zero : Marshal.StringToHGlobalAnsi(databaseName);
            db2CfgParam[] item = new db2CfgParam[1];
            GCHandle pin = GCHandle.Alloc(item, GCHandleType.Pinned);
            try
            {
                for (int i = 0; i < ConfigToken.ValueSize; i++)
                {
                    Marshal.WriteByte(value, i, 0);
                }
                item[0].token = token.Token;
                item[0].ptrvalue = value;
                db2Cfg cfg = new db2Cfg();
                cfg.numItems = 1;
                cfg.paramArray = pin.AddrOfPinnedObject();
                cfg.flags = flags;
                cfg.dbname = dbname;
                cfg.dbpartitionnum = -1;
                cfg.member = -1;
                sqlca ca = new sqlca();
                Module1.db2CfgGet(db2Version970, ref cfg, ref ca);
                ThrowOnError(ref ca);
                // The value is decoded here, before the finally block frees the buffer.
                return FromNativeValue(token.Type, value);
            }
            finally
            {
                pin.Free();
                Marshal.FreeHGlobal(value);
                if (dbname != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(dbname);
                }
            }
        }

        /// <summary>
        /// Reads only as many bytes as the kind needs from the start of the buffer. Unsigned kinds
        /// reinterpret the signed read, so stored bits 0xFFFF print as 65535 for UInt16 and as -1
        /// for Int16.
        /// </summary>
        private static string FromNativeValue(ConfigToken.Kind kind, IntPtr value)
        {
            switch (kind)
            {
                case ConfigToken.Kind.UInt16: return ((ushort)Marshal.ReadInt16(value)).ToString(CultureInfo.InvariantCulture);
                case ConfigToken.Kind.Int16: return Marshal.ReadInt16(value).ToString(CultureInfo.InvariantCulture);
                case ConfigToken.Kind.UInt32: return ((uint)Marshal.ReadInt32(value)).ToString(CultureInfo.InvariantCulture);
                case ConfigToken.Kind.Int32: return Marshal.ReadInt32(value).ToString(CultureInfo.InvariantCulture);
                case ConfigToken.Kind.UInt64: return ((ulong)Marshal.ReadInt64(value)).ToString(CultureInfo.InvariantCulture);
                // Text is read up to the first NUL and trimmed of surrounding spaces.
                default: return (Marshal.PtrToStringAnsi(value) ?? string.Empty).Trim();
            }
        }

        /// <summary>
        /// Returns an unmanaged buffer of ValueSize bytes that the caller must free with
        /// FreeHGlobal; SetConfig records and frees every value it makes.
        /// </summary>
        private static IntPtr ToNativeValue(ConfigToken.Kind kind, string text)
        {
            IntPtr value = Marshal.AllocHGlobal(ConfigToken.ValueSize);
            for (int i = 0; i < ConfigToken.ValueSize; i++)
            {
                Marshal.WriteByte(value, i, 0);
            }
            switch (kind)
            {
                // Unsigned values go through the signed write of the same size with their bit
                // pattern kept, so "65535" is stored as the 16-bit pattern of -1. Parse throws on
                // text that is not a number of that kind.
                case ConfigToken.Kind.UInt16: Marshal.WriteInt16(value, (short)ushort.Parse(text, CultureInfo.InvariantCulture)); break;
                case ConfigToken.Kind.Int16: Marshal.WriteInt16(value, short.Parse(text, CultureInfo.InvariantCulture)); break;
                case ConfigToken.Kind.UInt32: Marshal.WriteInt32(value, (int)uint.Parse(text, CultureInfo.InvariantCulture)); break;
                case ConfigToken.Kind.Int32: Marshal.WriteInt32(value, int.Parse(text, CultureInfo.InvariantCulture)); break;
                case ConfigToken.Kind.UInt64: Marshal.WriteInt64(value, (long)ulong.Parse(text, CultureInfo.InvariantCulture)); break;
                default:
                    byte[] bytes = Encoding.Default.GetBytes(text ?? string.Empty);
                    // At most ValueSize - 1 bytes are copied, so the last byte stays zero; a
                    // 2000-byte string is cut to 1023 bytes and keeps its terminator.
                    Marshal.Copy(bytes, 0, value, Math.Min(bytes.Length, ConfigToken.ValueSize - 1));
                    break;
            }
            return value;
        }

        #endregion

        #region Monitor, applications, instance and utilities

        /// <summary>The monitor switches of the attached instance, one bit per group (UOW first).</summary>
        public ushort GetMonitorSwitches()
        {
            // One entry per monitor group, each set to SQLM_HOLD, so the call reports the current
            // switches and changes none.
            sqlm_recording_group[] groups = new sqlm_recording_group[SQLM_NUM_GROUPS];
            for (int i = 0; i < groups.Length; i++)
            {
                groups[i].input_state = SQLM_HOLD;
            }
            // Pinned because the native call writes output_state back into the array through the
            // stored address.
            GCHandle pin = GCHandle.Alloc(groups, GCHandleType.Pinned);
            try
            {
                db2MonitorSwitchesData data = new db2MonitorSwitchesData();
                data.piGroupStates = pin.AddrOfPinnedObject();
                data.iVersion = 11;
                data.iNodeNumber = SQLM_CURRENT_NODE;
                sqlca ca = new sqlca();
                Module1.db2MonitorSwitches(db2Version970, ref data, ref ca);
                ThrowOnError(ref ca);
            }
            finally
            {
                pin.Free();
            }
            // Bit i is set when group i reports a non-zero state; with only the first and third
            // groups on, the mask is 1 | 4 = 5.
            ushort mask = 0;
            for (int i = 0; i < groups.Length; i++)
            {
                if (groups[i].output_state != 0)
                {
                    mask |= (ushort)(1 << i);
                }
            }
            return mask;
        }

        public string GetApplicationSnapshot()
        {
            return GetSnapshot(SQLMA_APPLINFO_ALL, null);
        }

        public string GetDatabaseSnapshot(string databaseName)
        {
            return GetSnapshot(SQLMA_DBASE, databaseName);
        }

        /// <summary>Takes a snapshot and writes the client's self-describing monitor stream as XML.</summary>
        private static unsafe string GetSnapshot(uint objectType, string objectName)
        {
            sqlma request = new sqlma();
            request.obj_num = 1;
            request.obj_var.obj_type = objectType;
            // The object name is copied into the fixed 36-byte field and cut there; for the
            // application snapshot it stays empty.
            byte[] name = Encoding.Default.GetBytes(objectName ?? string.Empty);
            for (int i = 0; i < name.Length && i < 36; i++)
            {
                request.obj_var.@object[i] = (sbyte)name[i];
            }
            // The whole stream is received into one 1 MiB buffer, and the walk below never reads
            // past it.
            const int bufferSize = 1024 * 1024;
            IntPtr buffer = Marshal.AllocHGlobal(bufferSize);
            IntPtr collected = Marshal.AllocHGlobal(512);
            try
            {
                db2GetSnapshotData data = new db2GetSnapshotData();
                // request is a stack local, so its address stays valid for the whole call without
                // pinning.
                data.piSqlmaData = (IntPtr)(&request);
                data.poCollectedData = collected;
                data.poBuffer = buffer;
                data.iVersion = 11;
                data.iBufferSize = bufferSize;
                data.iNodeNumber = SQLM_CURRENT_NODE;
                data.iSnapshotClass = SQLM_CLASS_DEFAULT;
                sqlca ca = new sqlca();
                Module1.db2GetSnapshot(db2Version970, ref data, ref ca);
                ThrowOnError(ref ca);

                StringBuilder sb = new StringBuilder();
                using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    writer.WriteStartElement("Snapshot");
                    // The first 4 bytes hold the top element's data size, so the walk covers that
                    // size plus its 8-byte header, capped at the buffer size; a size of 500 gives
                    // 508 bytes.
                    uint total = (uint)Marshal.ReadInt32(buffer);
                    WriteStream(writer, (byte*)buffer, Math.Min(total + 8, (uint)bufferSize));
                    writer.WriteEndElement();
                }
                return sb.ToString();
            }
            finally
            {
                Marshal.FreeHGlobal(collected);
                Marshal.FreeHGlobal(buffer);
            }
        }

        /// <summary>Each element is a header (size, type, element id) and its data; a group's data holds more elements.</summary>
        private static unsafe void WriteStream(XmlWriter writer, byte* stream, uint length)
        {
            // A full 8-byte header must fit before one is read, and each step moves past the
            // header plus its data size.
            uint pos = 0;
            while (pos + 8 <= length)
            {
                uint size = *(uint*)(stream + pos);
                ushort type = *(ushort*)(stream + pos + 4);
                ushort element = *(ushort*)(stream + pos + 6);
                byte* data = stream + pos + 8;
                if (type == SQLM_TYPE_HEADER)
                {
                    writer.WriteStartElement("Group");
                    writer.WriteAttributeString("Element", element.ToString(CultureInfo.InvariantCulture));
                    // A group's data is walked recursively, with its length capped at what is left
                    // of the parent, so a nested size cannot carry the walk past the enclosing
                    // range.
                    WriteStream(writer, data, Math.Min(size, length - pos - 8));
                    writer.WriteEndElement();
                }
                else
                {
                    writer.WriteStartElement("Item");
                    writer.WriteAttributeString("Element", element.ToString(CultureInfo.InvariantCulture));
                    string value;
                    // String elements take exactly size bytes, with trailing NULs trimmed. Other
                    // elements are read as unsigned numbers of 1, 2, 4 or 8 bytes, so a 4-byte
                    // item holding 42 gives "42", and any other size gives empty text.
                    if (type == SQLM_TYPE_STRING) value = new string((sbyte*)data, 0, (int)size).TrimEnd('\0');
                    else if (size == 1) value = data[0].ToString(CultureInfo.InvariantCulture);
                    else if (size == 2) value = (*(ushort*)data).ToString(CultureInfo.InvariantCulture);
                    else if (size == 4) value = (*(uint*)data).ToString(CultureInfo.InvariantCulture);
                    else if (size == 8) value = (*(ulong*)data).ToString(CultureInfo.InvariantCulture);
                    else value = string.Empty;
                    writer.WriteString(value);
                    writer.WriteEndElement();
                }
                pos += 8 + size;
            }
        }

        public void ForceApplication(uint[] agentIds, SqlCommunicationArea sqlCA)
        {
            sqlca ca = new sqlca();
            // A null list sends a count of 0. The request is made with SQL_ASYNCH, and only its
            // sqlca is copied out.
            Module1.sqlefrce_api(agentIds == null ? 0 : agentIds.Length, agentIds, SQL_ASYNCH, ref ca);
            CopySqlca(ref ca, sqlCA);
        }

        /// <summary>QUIESCE INSTANCE for the given instance; a null user or group sets no restriction.</summary>
        public void QUiesceInstance(string instance, bool immediate, bool force, int timeout,
            string allowUser, string allowGroup, SqlCommunicationArea sqlCA)
        {
            // The strings are copied into native memory, and all three copies are freed in the
            // finally block whether or not the call succeeds; a null user or group stays a null
            // pointer.
            IntPtr pInstance = Marshal.StringToHGlobalAnsi(instance ?? string.Empty);
            IntPtr pUser = allowUser == null ? IntPtr.Zero : Marshal.StringToHGlobalAnsi(allowUser);
            IntPtr pGroup = allowGroup == null ? IntPtr.Zero : Marshal.StringToHGlobalAnsi(allowGroup);
            try
            {
                db2InsQuiesceStruct parms = new db2InsQuiesceStruct();
                parms.piInstanceName = pInstance;
                parms.piUserId = pUser;
                parms.piGroupId = pGroup;
                parms.iImmediate = immediate ? 1u : 0u;
                parms.iForce = force ? 1u : 0u;
                // Negative timeouts are sent as 0.
                parms.iTimeout = (uint)Math.Max(0, timeout);
                sqlca ca = new sqlca();
                Module1.db2InstanceQuiesce(db2Version970, ref parms, ref ca);
                CopySqlca(ref ca, sqlCA);
            }
            finally
            {
                Marshal.FreeHGlobal(pInstance);
                if (pUser != IntPtr.Zero) Marshal.FreeHGlobal(pUser);
                if (pGroup != IntPtr.Zero) Marshal.FreeHGlobal(pGroup);
            }
        }

        /// <summary>Sets the priority (impact) of a running utility on the current partition.</summary>
        public unsafe void SetUtilImpact(int utilID, int utilPriority, ushort partition, SqlCommunicationArea sqlCA)
        {
            // pioValue points at this stack local, which stays valid only for the duration of the
            // native call.
            uint priority = (uint)utilPriority;
            db2UtilityControlStruct parms = new db2UtilityControlStruct();
            parms.iID = (uint)utilID;
            parms.iAttribute = DB2UTILCTRL_PRIORITY_ATTRIB;
            parms.pioValue = (IntPtr)(&priority);
            sqlca ca = new sqlca();
            Module1.db2UtilityControl(db2Version970, ref parms, ref ca);
            CopySqlca(ref ca, sqlCA);
        }

        #endregion

        #region Query

        /// <summary>
        /// Runs a query on the database through the client's CLI and gives its rows as
        /// ResultSet/DataRows/Row/Value elements (a null value is the text NULL).
        /// </summary>
        public string ExecuteSelect(string databaseAlias, string userName, string password, string selectStatement)
        {
            // The finally block frees the handles in the reverse order of their creation. Each
            // handle is freed only if it was made, and the disconnect happens only after a
            // successful connect.
            IntPtr env = IntPtr.Zero, dbc = IntPtr.Zero, stmt = IntPtr.Zero;
            bool connected = false;
            try
            {
                CheckCli(Module1.SQLAllocHandle(SQL_HANDLE_ENV, IntPtr.Zero, out env), SQL_HANDLE_ENV, env);
                // Errors while making the connection handle are read from the environment handle,
                // because the connection handle may not exist yet.
                CheckCli(Module1.SQLAllocHandle(SQL_HANDLE_DBC, env, out dbc), SQL_HANDLE_ENV, env);
                CheckCli(Module1.SQLConnect(dbc, databaseAlias, SQL_NTS, userName, SQL_NTS, password, SQL_NTS), SQL_HANDLE_DBC, dbc);
                connected = true;
                CheckCli(Module1.SQLAllocHandle(SQL_HANDLE_STMT, dbc, out stmt), SQL_HANDLE_DBC, dbc);
                CheckCli(Module1.SQLExecDirect(stmt, selectStatement, SQL_NTS), SQL_HANDLE_STMT, stmt);
                short columns;
                CheckCli(Module1.SQLNumResultCols(stmt, out columns), SQL_HANDLE_STMT, stmt);

                StringBuilder sb = new StringBuilder();
                using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { OmitXmlDeclaration = true }))
                {
                    writer.WriteStartElement("ResultSet");
                    writer.WriteStartElement("DataRows");
                    // One 32 KB buffer is reused for every column, and every value is fetched as
                    // character text.
                    byte[] buffer = new byte[32768];
                    short rc;
                    // SQL_NO_DATA ends the loop; any other negative code throws through CheckCli,
                    // and warnings continue.
                    while ((rc = Module1.SQLFetch(stmt)) != SQL_NO_DATA)
                    {
                        CheckCli(rc, SQL_HANDLE_STMT, stmt);
                        writer.WriteStartElement("Row");
                        for (ushort c = 1; c <= columns; c++)
                        {
                            IntPtr indicator;
                            CheckCli(Module1.SQLGetData(stmt, c, SQL_C_CHAR, buffer, (IntPtr)buffer.Length, out indicator), SQL_HANDLE_STMT, stmt);
                            long length = indicator.ToInt64();
                            // The indicator gives the value's length or SQL_NULL_DATA. The copy is
                            // clamped to 0..32767 bytes, so a 40000-byte value shows its first
                            // 32767 bytes and a null value shows NULL.
                            writer.WriteElementString("Value", length == SQL_NULL_DATA
                                ? "NULL"
                                : Encoding.Default.GetString(buffer, 0, (int)Math.Min(Math.Max(length, 0), buffer.Length - 1)));
                        }
                        writer.WriteEndElement();
                    }
                    writer.WriteEndElement();
                    writer.WriteEndElement();
                }
                return sb.ToString();
            }
            finally
            {
                if (stmt != IntPtr.Zero) Module1.SQLFreeHandle(SQL_HANDLE_STMT, stmt);
                if (connected) Module1.SQLDisconnect(dbc);
                if (dbc != IntPtr.Zero) Module1.SQLFreeHandle(SQL_HANDLE_DBC, dbc);
                if (env != IntPtr.Zero) Module1.SQLFreeHandle(SQL_HANDLE_ENV, env);
            }
        }

        /// <summary>A CLI error (a negative return code) becomes an AdminApiException with the first diagnostic record.</summary>
        private static void CheckCli(short rc, short handleType, IntPtr handle)
        {
            if (rc >= 0)
            {
                return;
            }
            // Only the first diagnostic record is read; a capacity of 6 holds the five-character
            // SQLSTATE plus its terminator.
            StringBuilder state = new StringBuilder(6);
            StringBuilder message = new StringBuilder(1024);
            int nativeError;
            short textLength;
            Module1.SQLGetDiagRec(handleType, handle, 1, state, out nativeError, message, (short)message.Capacity, out textLength);
            // The native error code from the diagnostics becomes the SQL code of the exception.
            throw new AdminApiException(message.ToString(), nativeError, state.ToString());
        }

        #endregion
    }

    /// <summary>
    /// The configuration parameters the wrapper's callers name, with the token and value type the
    /// client's configuration API uses for each.
    /// </summary>
    internal sealed class ConfigToken
    {
        /// <summary>
        /// Each kind is the layout a value has at the start of the shared ValueSize buffer; Text is
        /// a NUL-terminated string.
        /// </summary>
        internal enum Kind { UInt16, Int16, UInt32, Int32, UInt64, Text }

        /// <summary>Room for the largest value (a path).</summary>
        internal const int ValueSize = 1024;

        internal string Name;
        internal uint Token;
        internal Kind Type;
        internal bool IsDBM;
        internal bool Modifiable;

        private ConfigToken(string name, uint token, Kind type, bool isDBM, bool modifiable)
        {
            Name = name;
            Token = token;
            Type = type;
            IsDBM = isDBM;
            Modifiable = modifiable;
        }

        /// <summary>
        /// Find returns the first match, so names must be unique within one scope. IsDBM separates
        /// database manager parameters from database parameters.
        /// </summary>
        private static readonly ConfigToken[] tokens =
        {
            new ConfigToken("DFT_MON_UOW", 30, Kind.UInt16, true, true),
            new ConfigToken("DFT_MON_STMT", 31, Kind.UInt16, true, true),
            new ConfigToken("DFT_MON_TABLE", 32, Kind.UInt16, true, true),
            new ConfigToken("DFT_MON_BUFPOOL", 33, Kind.UInt16, true, true),
            new ConfigToken("DFT_MON_LOCK", 34, Kind.UInt16, true, true),
            new ConfigToken("DFT_MON_SORT", 35, Kind.UInt16, true, true),
            new ConfigToken("DFT_MON_TIMESTAMP", 36, Kind.UInt16, true, true),
            new ConfigToken("CODEPAGE", 101, Kind.UInt16, false, false),
            new ConfigToken("CODESET", 120, Kind.Text, false, false),
            new ConfigToken("TERRITORY", 121, Kind.Text, false, false),
            new ConfigToken("PAGESIZE", 846, Kind.UInt32, false, false),
        };

        internal static ConfigToken Find(string name, bool isDBM)
        {
            foreach (ConfigToken t in tokens)
            {
                // Matching ignores case, so "codeset" finds CODESET, but a name from the other
                // scope never matches.
                if (t.IsDBM == isDBM && string.Equals(t.Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    return t;
                }
            }
            return null;
        }

        internal static ConfigToken[] All(bool isDBM)
        {
            // Returns a new array on each call, in table order.
            return Array.FindAll(tokens, t => t.IsDBM == isDBM);
        }
    }
}
