/*
 * Holds the shared state of a two-sided schema comparison: a first and a second server node, the
 * root pair built from them, plus mapper, settings and logger. It also writes and reads the binary
 * pieces of a project file for those servers. SetServer is the helper that replaces one side: it
 * clears the slot, creates a node, stores it and loads its database list. GetRootPair lazily runs
 * FillRootPair, which first calls SingleModeCheck to mirror a missing side and then validates both
 * connections. Project saving writes a header, two connection records and optional snapshot byte
 * blocks in a fixed order, and the loading helpers must read them back in exactly that order. The
 * finalizer and the interface server setters delete temporary .tmp snapshot files that node
 * connections point at.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;
using DorleRia.General.Sys;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.DB2.DBModel;

namespace DorleRia.Schema.Common.Pl
{
#region CNSRootManager class implementation

    [SuppressMessage("Microsoft.MSInternal", "CA903:InternalNamespaceShouldNotContainPublicTypes", Justification = "Because this class deliberately located as top-level assmebly public type.")]
    public abstract partial class CNSRootManager
        : ICNSRootManager, ISerializationSurrogate
    {

#region service actions

        /// <summary>
        /// Concrete fallback subclass that the RootManager property creates when no manager was
        /// assigned. Most members throw NotImplementedException, the server setters return null
        /// without building a node, and InitPLLogger does nothing, so only the inherited base
        /// behaviour is usable through it.
        /// </summary>
        internal class NonAbstractRootManager
            : CNSRootManager
        {
            protected override string ProjectHeaderString
            {
                get
                {
                    throw new NotImplementedException();
                }
            }

            public override ICNSSwitcher Switcher
            {
                get
                {
                    throw new NotImplementedException();
                }
            }

            public override IList<ICNSPair> GetFullPairList()
            {
                throw new NotImplementedException();
            }

            public override void LoadModelForSchemaCompare(ICommandProgress progress, bool needReferences, bool isSmokeTest = false)
            {
                throw new NotImplementedException();
            }

            public override ICNSNode SetServerFirst(ConnectionOptions connectionOptions)
            {
                return null;
            }

            public override ICNSNode SetServerSecond(ConnectionOptions connectionOptions)
            {
                return null;
            }

            /// <summary>
            /// The only abstract member here that gets real storage: a plain auto-property with no
            /// default, null until set.
            /// </summary>
            public override ISnapshotPackage Snapshot
            {
                get;
                set;
            }

            public override ICNSMapper GetDefaultMapping()
            {
                throw new NotImplementedException();
            }

            public override void InitPLLogger(ILogger iLogger)
            {
            }

            public override void GetObjectData(object obj, SerializationInfo info, StreamingContext context)
            {
                throw new NotImplementedException();
            }

            public override object SetObjectData(object obj, SerializationInfo info, StreamingContext context, ISurrogateSelector selector)
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Runs on the garbage collector's finalizer thread and removes the temporary snapshot
        /// files of both servers and of both root pair nodes. TryToDropTmpFile swallows delete
        /// errors, so a locked file cannot make finalization throw.
        /// </summary>
        ~CNSRootManager()
        {
            TryToDropTmpFile(ServerFirst);
            TryToDropTmpFile(ServerSecond);
            if (_rootPair != null)
            {
                TryToDropTmpFile(_rootPair.NodeFirst);
                TryToDropTmpFile(_rootPair.NodeSecond);
            }
        }

        /// <summary>
        /// Deletes the temporary snapshot file used by the node connection.
        /// </summary>
        public static void TryToDropTmpFile(ICNSNode iNode)
        {
            // Deletes only when every link in the chain is non-null, the path is non-empty, the
            // file exists and its extension is .tmp in any letter case. For example, "snap.Tmp" is
            // removed while "snap.db" is left alone.
            if (iNode != null && iNode.Connection != null && 
                iNode.Connection.Parameters != null &&
                 iNode.Connection.Parameters.Path != null && 
                 iNode.Connection.Parameters.Path != String.Empty 
                && File.Exists(iNode.Connection.Parameters.Path) &&
                   Path.GetExtension(iNode.Connection.Parameters.Path).ToUpperInvariant() == ".TMP")
            {
                // A failed delete, such as a file still held open, is ignored so that callers and
                // the finalizer keep going.
                try
                {
                    File.Delete(iNode.Connection.Parameters.Path);
                }
                catch (Exception) { }
            }
        }

#endregion

#region --IRootManager implementation--

        #region Execution events

        /// <summary>
        /// Raised through RaiseExecuting; every overload ends in the (sender, args) version.
        /// </summary>
        public event CommandExecutingEventHandler Executing;

        /// <summary>
        /// The explicit interface overloads build or forward the event arguments and always pass
        /// this manager as the sender.
        /// </summary>
        void ICNSRootManager.RaiseExecuting()
        {
            RaiseExecuting(this, new CommandExecutingEventArgs());
        }

        void ICNSRootManager.RaiseExecuting(CommandExecutingEventArgs.CallbackFlagInd indFlag)
        {
            RaiseExecuting(this, new CommandExecutingEventArgs(indFlag));
        }

        public void RaiseExecuting(object sender, CommandExecutingEventArgs.CallbackFlagInd indFlag)
        {
            RaiseExecuting(sender, new CommandExecutingEventArgs(indFlag));
        }

        void ICNSRootManager.RaiseExecuting(CommandExecutingEventArgs ea)
        {
            RaiseExecuting(this, ea);
        }

        public void RaiseExecuting(object sender, CommandExecutingEventArgs ea)
        {
            // With no subscribers the call does nothing.
            if (Executing != null)
            {
                Executing(sender, ea);
            }
        }

        #endregion

        public virtual ICNSMapper Mapper
        {
            [DebuggerStepThrough]
            get
            {
                AssertConfig.SwitchOn.AssertionTest();
                return m_iMapper;
            }
            set
            {
                m_iMapper = value;
            }
        }

        public virtual ICNSAutoMapper AutoMapper { get; set; }

        /// <summary>
        /// Starts as a fresh CNSPLSettings and the setter rejects null, so the base getter never
        /// returns null. StatementDelimiter relies on this.
        /// </summary>
        private ICNSPLSettings m_iPLSettings = new CNSPLSettings();
        public virtual ICNSPLSettings PLSettings
        {
            [DebuggerStepThrough]
            get
            {
                return m_iPLSettings;
            }
            set
            {
                if (value == null) throw new ArgumentNullException();
                m_iPLSettings = value;
            }
        }

        /// <summary>
        /// The base reports Unknown, which sends IterateThroughCheckableObjects down its generic
        /// branch unless a subclass overrides this.
        /// </summary>
        public virtual DBInd DBType
        {
            get
            {
                return DBInd.Unknown;
            }
        }

        public virtual DBInd ConvertToDBInd(string sDBType)
        {
            DBInd iDBType;
            // Enum.Parse matches member names case-sensitively and throws ArgumentException for an
            // unknown name and ArgumentNullException for null. For example, "DB2" gives DBInd.DB2,
            // while "db2" throws instead of yielding Unknown.
            object o = Enum.Parse(typeof(DBInd), sDBType);
            if (o == null) iDBType = DBInd.Unknown;
            else iDBType = (DBInd)o;
            return iDBType;
        }

        protected virtual void OnCreated()
        {
        }

        /// <summary>
        /// The virtual OnCreated call runs a subclass override before the subclass constructor body
        /// has run, so an override can see field initializers but not values assigned in that
        /// constructor.
        /// </summary>
        public CNSRootManager()
        {
            OnCreated();
        }

        public virtual object Universal(object arg)
        {
            return null;
        }

        public virtual ArrayList GetList(SQLObject sqlType)
        {
            return null;
        }

        public ICNSPair GetRootPair()
        {
            return GetRootPair(null);
        }

        /// <summary>
        /// While _rootPair is null, every call re-runs FillRootPair. The base FillRootPair only
        /// validates and never assigns the pair, so the result stays null until CreateRootPair or
        /// an override fills it. Validation failures surface here as an ApplicationException.
        /// </summary>
        public virtual ICNSPair GetRootPair(ICommandProgress iProgress)
        {
            if (_rootPair == null)
                FillRootPair(iProgress);
            return _rootPair;
        }

        public virtual void LoadModel(ICommandProgress iProgress, bool needLoadSecondTree = true)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Replaces any existing pair with a new one from NodeActivator and gives it a
        /// back-reference to this manager.
        /// </summary>
        public virtual void CreateRootPair(Type typeRoot, ICNSNode iNodeFirst, ICNSNode iNodeSecond)
        {
            _rootPair = NodeActivator.CreatePair(typeRoot, iNodeFirst, iNodeSecond, null);
            ((IHasRootManager)_rootPair).RootManager = this;
        }

        /// <summary>
        /// SingleModeCheck runs first so a side that is missing can be mirrored from the other one
        /// before the null check rejects it. Each side whose connection exists and is not fake must
        /// then name a target: DBAlias when ConnectByDBAlias is set, otherwise CurrentDB.
        /// </summary>
        protected virtual void FillRootPair(ICommandProgress iProgress)
        {
            SingleModeCheck();
            if (ServerFirst == null || ServerSecond == null)
                throw new ApplicationException(DorleRia.Schema.DB2.DBModel.Properties.Resources.Exc_FirstOrSecondServerWasntSet);
            // For example, ConnectByDBAlias true with DBAlias null on the first server throws the
            // source message; the same on the second server throws the target message.
            if (!ServerFirst.Connection.Parameters.NotExists && !ServerFirst.Connection.Parameters.IsFake)
                if ((ServerFirst.Connection.Parameters.ConnectByDBAlias && ServerFirst.Connection.Parameters.DBAlias == null) ||
                    (!ServerFirst.Connection.Parameters.ConnectByDBAlias && ServerFirst.Connection.Parameters.CurrentDB == null))
                    throw new ApplicationException(DorleRia.Schema.DB2.DBModel.Properties.Resources.Exc_RootMngrSourceCurrentDBIsNull);
            if (!ServerSecond.Connection.Parameters.NotExists && !ServerSecond.Connection.Parameters.IsFake)
                if ((ServerSecond.Connection.Parameters.ConnectByDBAlias && ServerSecond.Connection.Parameters.DBAlias == null) ||
                    (!ServerSecond.Connection.Parameters.ConnectByDBAlias && ServerSecond.Connection.Parameters.CurrentDB == null))
                    throw new ApplicationException(DorleRia.Schema.DB2.DBModel.Properties.Resources.Exc_RootMngrTargetCurrentDBIsNull);
        }

        /// <summary>
        /// A side counts as missing when its node is null, its connection is marked NotExists, or
        /// it is not fake and has an empty or whitespace-only CurrentSchema. When exactly one side
        /// is missing, it is rebuilt through SetServerFirst or SetServerSecond from the other
        /// side's connection parameters, switched to SingleObject.
        /// </summary>
        protected virtual void SingleModeCheck()
        {
            // With no servers at all there is nothing to mirror, and FillRootPair then throws.
            if (ServerFirst == null && ServerSecond == null) return;
            var sec = false;
            var fir = false;
            if (ServerFirst == null || ServerFirst.Connection.Parameters.NotExists || 
                (!ServerFirst.Connection.Parameters.IsFake && (ServerFirst.Connection.Parameters.CurrentSchema == null || 
                 ServerFirst.Connection.Parameters.CurrentSchema.Trim() == string.Empty)))
                fir = true;
            if (ServerSecond == null || ServerSecond.Connection.Parameters.NotExists ||
                (!ServerSecond.Connection.Parameters.IsFake && (ServerSecond.Connection.Parameters.CurrentSchema == null || 
                ServerSecond.Connection.Parameters.CurrentSchema.Trim() == string.Empty)))
                sec = true;
            // When both sides, or neither side, count as missing, the servers are left unchanged.
            if (fir && sec) return;

            // Example: the first server's schema is "  " and the second's is "APP". The first
            // server is then recreated from the second's parameters with ConnectionType
            // SingleObject.
            if (fir)
            {
                var coptions = ServerSecond.Connection.Parameters;
                coptions.ConnectionType = ConnectionTypeInd.SingleObject;
                SetServerFirst(coptions);
            }
            if (sec)
            {
                var coptions = ServerFirst.Connection.Parameters;
                coptions.ConnectionType = ConnectionTypeInd.SingleObject;
                SetServerSecond(coptions);
            }
        }

        /// <summary>
        /// Replaces one side: it clears the slot, builds a node whose id comes from GetFullDef(".",
        /// true), applies the options, sets the back-reference and stores the node. Finally it asks
        /// CNS2Loader to load only the Databases query for that node.
        /// </summary>
        protected virtual ICNSNode SetServer(ConnectionOptions connectionOptions, bool bIsFirst, Type tServerType, string sServerName)
        {
            // Clear exist model
            if (bIsFirst)
                ClearFirstServer();
            else
                ClearSecondServer();
            // Build new server for root pair
            ICNSNode iNode = NodeActivator.CreateNode(tServerType, connectionOptions.GetFullDef(".", true), (ICNSNode)null);
            iNode.Connection.SetConnectionOptions(connectionOptions);
            ((IHasRootManager)iNode).RootManager = this;
            // CNS2Loader.FillNode receives this manager and the side flag rather than the node, so
            // the node is stored in its slot before loading.
            if (bIsFirst)
                ServerFirst = iNode;
            else
                ServerSecond = iNode;
            // Load root node from dbdium using connection in iNodeServer
            CNS2Loader.FillNode(this, bIsFirst, new NodeId[]{iNode.FullID}, new HashSet<CNS2Loader.QueryInd>{CNS2Loader.QueryInd.Databases});
            return iNode;
        }

        /// <summary>
        /// The old server's temporary snapshot file is deleted first, because after replacement
        /// nothing here refers to its path any more.
        /// </summary>
        ICNSNode ICNSRootManager.SetServerFirst(ICNSConnection connection)
        {
            TryToDropTmpFile(ServerFirst);
            return SetServerFirst(connection.Parameters);
        }

        ICNSNode ICNSRootManager.SetServerSecond(ICNSConnection connection)
        {
            TryToDropTmpFile(ServerSecond);
            return SetServerSecond(connection.Parameters);
        }

        public virtual ICNSNode ServerFirst { get; protected set; }

        public virtual ICNSNode ServerSecond { get; protected set; }

        public ICNSNode ServerForExecute
        {
            get 
            {
                // Falls back from an explicitly set node to the second server and then to the
                // first. Assigning null restores the fallback.
                return _serverForExecute ?? ServerSecond ?? ServerFirst;
            }
            set 
            {
                _serverForExecute = value;
            }
        }

        protected void ClearFirstServer()
        {
            ServerFirst = null;
        }

        protected void ClearSecondServer()
        {
            ServerSecond = null;
        }

        /// <summary>
        /// Drops only the pair reference. With RunGC it collects, waits for pending finalizers and
        /// collects again, so objects released by those finalizers, such as discarded managers'
        /// temp-file cleanup, are reclaimed before it returns.
        /// </summary>
        public void ClearRootPair(bool RunGC)
        {
            _rootPair = null;
            if (RunGC)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                GC.Collect();
            }
        }

        /// <summary>
        /// Besides dropping the pair, empties every collection in both server nodes' CollectionPack
        /// but keeps the server nodes themselves.
        /// </summary>
        public virtual void ClearRootPair()
        {
            ClearRootPair(false);
            foreach (var iNode in new[] {ServerFirst, ServerSecond})
            {
                if (iNode != null)
                foreach (var iColection in iNode.CollectionPack.Values)
                    iColection.Clear();
            }
        }

        /// <summary>
        /// Nulls both servers and the pair without deleting temporary files and without emptying
        /// node collections, because it uses the non-virtual ClearRootPair(bool).
        /// </summary>
        public void Clear(bool RunGC)
        {
            ClearFirstServer();
            ClearSecondServer();
            ClearRootPair(RunGC);
        }

        public void Clear()
        {
            Clear(false);
        }

        public virtual void ClearContent()
        {
            throw new NotImplementedException();
        }

        public virtual IEnumerable<NodeId> GetDependentObjectsList(IEnumerable<NodeId> selectedItems)
        {
            return Enumerable.Empty<NodeId>();
        }

        public ICNSScript ScriptGenerate(bool Direction)
        {
            return ScriptGenerate(Direction, null);
        }

        public virtual ICNSScript ScriptGenerate(bool Direction, ICommandProgress iProgress)
        {
            return null;
        }

        public virtual ICNSScript ScriptGenerate2(bool Direction, ICommandProgress iProgress = null)
        {
            return null;
        }

        string ICNSRootManager.ScriptExecute(bool Direction, ICNSScript Script)
        {
            return ScriptExecute(Direction, Script, null);
        }

        public virtual string ScriptExecute(bool Direction, ICNSScript Script, ICommandProgress iProgress)
        {
            return string.Empty;
        }

        /// <summary>
        /// The guard calls GetRootPair, which may run FillRootPair and throw an
        /// ApplicationException when servers are unset, instead of returning quietly. The file
        /// layout is: header string, NoConnections flag, NoSnapshots flag, connection 1, connection
        /// 2, snapshot 1, snapshot 2.
        /// </summary>
        public virtual void SaveProject(string path, CNSProjectOptions options)
        {
            // Exit if no info
            if (GetRootPair() == null || GetRootPair().NodeFirst == null || GetRootPair().NodeSecond == null) return;
            PLLogger.LogInfoRes("Log__PrjSaving_Started");
            // Check for parent container node
            var server1 = (CNSNode)GetRootPair().NodeFirst;
            var server2 = (CNSNode)GetRootPair().NodeSecond;

            FileStream fs = null;
            BinaryWriter bw = null;
            try
            {
                // Create and open file
                fs = File.Open(path, FileMode.Create, FileAccess.Write, FileShare.None);
                // Unicode encoding makes written strings length-prefixed UTF-16, and every reader
                // of these files opens its BinaryReader with the same encoding.
                bw = new BinaryWriter(fs, System.Text.Encoding.Unicode);
                // Write project header alert
                bool bNoConnections = m_ProjectOptions.NoConnections | options.NoConnections;
                PLLogger.LogInfoRes("Log__PrjSavingHeader");
                bw.Write(ProjectHeaderString);
                bw.Write(bNoConnections);
                bw.Write(options.NoSnapshots);
                // Serialize and save connections parameters
                PLLogger.LogInfoRes("Log__PrjSavingConnectionParams");
                Prj_SaveConnection(bw, server1.Connection.Parameters, bNoConnections);
                Prj_SaveConnection(bw, server2.Connection.Parameters, bNoConnections);

                // Write snapshots
                Prj_SaveSnap(options, server1.Connection.Parameters, bw);
                Prj_SaveSnap(options, server2.Connection.Parameters, bw);
            }
            finally
            {
                // Close resources
                if (bw != null)
                    bw.Close();
                if (fs != null)
                    fs.Close();
            }
            PLLogger.LogInfoRes("Log__PrjSaving_Completed");
        }

        public virtual void LoadProject(string path, ICommandProgress iProgress)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Saves a snapshot only when the pair and the first node exist. GetRootPair may still
        /// throw during validation.
        /// </summary>
        public void SaveSourceSnapshot(string path)
        {
            if (GetRootPair() != null && GetRootPair().NodeFirst != null)
                CNSLoader.SaveSchemaSnapshot(GetRootPair().NodeFirst, path);
        }

        /// <summary>
        /// Same as SaveSourceSnapshot, for the second node.
        /// </summary>
        public void SaveTargetSnapshot(string path)
        {
            if (GetRootPair() != null && GetRootPair().NodeSecond != null)
                CNSLoader.SaveSchemaSnapshot(GetRootPair().NodeSecond, path);
        }

        public virtual void CreateSnapshot(ConnectionOptions connOptions, ICommandProgress iProgress)
        {
        }

        /// <summary>
        /// Saves connection options, serialize and save password.
        /// </summary>
        /// <param name="bw"></param>
        /// <param name="co"></param>
        /// <param name="bNoConnectionsSave"></param>
        public static void Prj_SaveConnection(BinaryWriter bw, ConnectionOptions co, bool bNoConnectionsSave)
        {
            // Serialize and save connection
            var bfSerializer = new BinaryFormatter();
            // With bNoConnectionsSave, a fresh options object receives only the identifying fields
            // and login, and is marked FromSnapshot. Otherwise co itself is serialized as it is.
            ConnectionOptions coSave = new ConnectionOptions();
            if (bNoConnectionsSave)
            {
                coSave.ConnectionType = ConnectionTypeInd.FromSnapshot;
                coSave.DataSource = co.DataSource;
                coSave.DBAlias = co.DBAlias;
                coSave.CurrentDB = co.CurrentDB;
                coSave.CurrentSchema = co.CurrentSchema;
                coSave.Version = co.Version;
                coSave.DbType = co.DbType;
                coSave.DefaultSchemaAuth = co.DefaultSchemaAuth;
                coSave.Login = co.Login;
            }
            else
            {
                coSave = co;
            }
            // The formatter writes directly to the writer's base stream, so object records and
            // BinaryWriter values interleave in call order. The password follows as its own string
            // record: the null marker when connections are suppressed, otherwise the encrypted
            // password.
            bfSerializer.Serialize(bw.BaseStream, coSave);
            // Process password specially
            Prj_SaveStr(bw, bNoConnectionsSave ? null : co.Password);
        }

        /// <summary>
        /// Mirror of Prj_SaveConnection: one formatter object, then one string. Types are resolved
        /// through ConnectionOptionsBinder, and the password comes back null when the marker was
        /// stored.
        /// </summary>
        public static ConnectionOptions Prj_LoadConnection(BinaryReader br, SerializationBinder oBinder)
        {
            var bfSerializer = new BinaryFormatter();
            bfSerializer.Binder = new ConnectionOptionsBinder(oBinder);
            ConnectionOptions co = (ConnectionOptions)bfSerializer.Deserialize(br.BaseStream);
            co.Password = Prj_LoadStr(br);
            return co;
        }

        /// <summary>
        /// Type resolution first asks the inner binder, if any, then falls back to Type.GetType on
        /// "typeName, assemblyName". A type that cannot be resolved or fails IsAllowed aborts
        /// deserialization with a SerializationException.
        /// </summary>
        private sealed class ConnectionOptionsBinder : SerializationBinder
        {
            private readonly SerializationBinder m_Inner;

            public ConnectionOptionsBinder(SerializationBinder inner)
            {
                m_Inner = inner;
            }

            public override Type BindToType(string assemblyName, string typeName)
            {
                Type t = (m_Inner != null ? m_Inner.BindToType(assemblyName, typeName) : null)
                    ?? Type.GetType(typeName + ", " + assemblyName);
                if (t == null || !IsAllowed(t))
                    throw new SerializationException("Unexpected type in project file: " + typeName);
                return t;
            }

            /// <summary>
            /// Recursive whitelist. Arrays are judged by their element type, and generics must come
            /// from System.Collections.Generic with allowed arguments. Everything else must be a
            /// primitive, enum, string, decimal, DateTime, TimeSpan, Guid or Version, or live in a
            /// namespace starting with "DorleRia.". For example, List&lt;string&gt; passes, but
            /// int?[] fails because Nullable is a generic from System.
            /// </summary>
            private static bool IsAllowed(Type t)
            {
                if (t.IsArray) return IsAllowed(t.GetElementType());
                if (t.IsGenericType)
                    return t.Namespace == "System.Collections.Generic" && t.GetGenericArguments().All(IsAllowed);
                return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) ||
                       t == typeof(DateTime) || t == typeof(TimeSpan) || t == typeof(Guid) || t == typeof(Version) ||
                       (t.Namespace != null && t.Namespace.StartsWith("DorleRia.", StringComparison.Ordinal));
            }
        }

        /// <summary>
        /// The same key is used by Prj_SaveStr and Prj_LoadStr. Changing it leaves strings in
        /// existing project files undecryptable.
        /// </summary>
        private static readonly string m_Key = "SYSTEM32";

        /// <summary>
        /// A non-null string is encrypted with CryptoHelper and written as one string. Null is
        /// written as a fixed marker that must match the copy in Prj_LoadStr exactly.
        /// </summary>
        protected static void Prj_SaveStr(BinaryWriter bw, string str)
        {
            const string c_sNull = "_#$$###$$$$_";

            if (str != null)
                bw.Write(CryptoHelper.EncryptData(m_Key, str));
            else
                bw.Write(c_sNull);
        }

        protected static string Prj_LoadStr(BinaryReader br)
        {
            const string c_sNull = "_#$$###$$$$_";

            // A stored value equal to the marker becomes null; anything else goes to DecryptData.
            string sWrappedString = br.ReadString();
            if (sWrappedString == c_sNull)
                return null;
            return CryptoHelper.DecryptData(m_Key, sWrappedString);
        }

        /// <summary>
        /// A block is written when snapshots are wanted or the connection is fake, and only if the
        /// connection exists. The block is a ulong length followed by the raw bytes of the file at
        /// co.Path. This condition must stay identical in Prj_LoadSnap and Prj_SkipSnap, or readers
        /// lose their position. Example: NoSnapshots true and IsFake false write nothing, and
        /// readers read nothing.
        /// </summary>
        protected static void Prj_SaveSnap(CNSProjectOptions options, ConnectionOptions co, BinaryWriter bw)
        {
            if (!options.NoSnapshots || co.IsFake)
            {
                // Dump database to target plugin db
                if (!co.NotExists)
                {
                    FileStream fs2 = null;
                    BinaryReader br2 = null;
                    try
                    {
                        // Open database file
                        fs2 = File.OpenRead(co.Path);
                        // The encoding does not matter here because only single bytes are read.
                        br2 = new BinaryReader(fs2, System.Text.Encoding.Unicode);
                        // Write db size
                        bw.Write((ulong)fs2.Length);
                        // Write db
                        for (ulong n = 0; n < (ulong)fs2.Length; n++)
                            bw.Write(br2.ReadByte());
                    }
                    finally
                    {
                        // Close resources
                        if (br2 != null)
                            br2.Close();
                        if (fs2 != null)
                            fs2.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Under the same condition as Prj_SaveSnap, it copies the block into a new temporary file
        /// and points co.Path at it. That is the file TryToDropTmpFile later deletes if its
        /// extension is .tmp.
        /// </summary>
        protected static void Prj_LoadSnap(ref ConnectionOptions co, BinaryReader br, CNSProjectOptions options)
        {
            if (!options.NoSnapshots || co.IsFake)
            {
                // Read db to target plugin db
                if (!co.NotExists)
                {
                    // Create file path
                    co.Path = CommonPLHelper.GenerateTempFileName();
                    // Exactly ulDBLen bytes are copied; a truncated project file ends in
                    // EndOfStreamException.
                    ulong ulDBLen = br.ReadUInt64();
                    FileStream fs2 = null;
                    BinaryWriter bw2 = null;
                    try
                    {
                        // Create database file
                        fs2 = File.Create(co.Path);
                        bw2 = new BinaryWriter(fs2, System.Text.Encoding.Unicode);
                        // Dbump database
                        for (ulong n = 0; n < ulDBLen; n++)
                            bw2.Write(br.ReadByte());
                    }
                    finally
                    {
                        // Close resources
                        if (bw2 != null)
                            bw2.Close();
                        if (fs2 != null)
                            fs2.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Under the same condition, moves the reader past the block without creating a file.
        /// </summary>
        protected static void Prj_SkipSnap(ref ConnectionOptions co, BinaryReader br, CNSProjectOptions options)
        {
            if (!options.NoSnapshots || co.IsFake)
            {
                // Read db to target plugin db
                if (!co.NotExists)
                {
                    // Get length
                    ulong ulDBLen = br.ReadUInt64();
                    long lSeekLen = -1;
                    try
                    {
                        // Convert.ToInt64 throws OverflowException above long.MaxValue. The catch
                        // then reads the bytes one by one, and lSeekLen stays -1 so the finally
                        // block does not move again.
                        lSeekLen = Convert.ToInt64(ulDBLen);
                    }
                    catch
                    {
                        // Snapshot is very large. Probably seeking will not work.
                        for (ulong n = 0; n < ulDBLen; n++)
                            br.ReadByte();
                    }
                    finally
                    {
                        // Skip chunk if length is not zero and snapshot is less than int64.max
                        if (lSeekLen > 0)
                            br.BaseStream.Position += lSeekLen;
                    }
                }
            }
        }

#endregion --IRootManager implementation--

        /// <summary>
        /// Gets or sets RootManager object.
        /// Method is used to get full support functionality.
        /// If method is not initialized, non-abstract NonAbstractRootManager object is created.
        /// </summary>
        protected ICNSRootManager RootManager
        {
            // Creates a NonAbstractRootManager on first read. Assigning null makes the next read
            // create a fresh one.
            get
            {
                if (m_iRootManager == null)
                {
                    m_iRootManager = new NonAbstractRootManager();
                }
                return m_iRootManager;
            }
            set
            {
                m_iRootManager = value;
            }
        }

        private ICNSRootManager m_iRootManager;

        private ICNSNode _serverForExecute;

        public virtual ManageModeInd ManageMode
        {
            get
            {
                return m_ManageMode;
            }
            set
            {
                m_ManageMode = value;
            }
        }

        /// <summary>
        /// Defaults to a CNSPLLogger and rejects null, so the logging calls in SaveProject always
        /// have a target.
        /// </summary>
        public ICNSPLLogger PLLogger
        {
            [DebuggerStepThrough]
            get
            {
                return m_iplLogger;
            }
            set
            {
                if (value == null)
                    throw new ArgumentNullException();
                m_iplLogger = value;
            }
        }

        ICNSPLLogger m_iplLogger = new CNSPLLogger();

        private bool m_Cancelled;

        protected bool m_bFromFile;
        /// <summary>
        /// Read by SaveProject, whose NoConnections decision ORs it with the caller's options.
        /// </summary>
        protected CNSProjectOptions m_ProjectOptions;
        protected ManageModeInd m_ManageMode;
        protected ICNSMapper m_iMapper;
        /// <summary>
        /// Set by CreateRootPair and read lazily by GetRootPair. ClearRootPair drops it, and the
        /// finalizer cleans up its nodes' temporary files.
        /// </summary>
        protected ICNSPair _rootPair;

        public IReferenceGraph References { get; set; }

        /// <summary>
        /// The base getter always throws, so only subclasses that override it can be asked.
        /// </summary>
        public virtual bool AreVersionServersEqual
        {
            get
            {
                throw new Exception("get servers version in CNSRootManger");
            }
        }

        public virtual ArrayList GetErrors(ManageModeInd manageMode, bool Struct)
        {
            return null;
        }

        public virtual string GetResString(string sKey)
        {
            return null;
        }

        public virtual void InsertError(ManageModeInd manageMode, string text)
        {
        }

        public virtual void InsertError(ManageModeInd manageMode, string text, ICNSNode ObjectName, SQLObject ObjectType)
        {
        }

        public virtual void InsertError(ManageModeInd manageMode, string text, NodeId ObjectName, SQLObject ObjectType)
        {
        }

        public virtual bool Direction
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public virtual ICNSExecuteScriptInToad ExecuteScriptInToad
        {
            get
            {
                throw new Exception("get ExecuteScriptInToad in CNSRootManager");
            }
            set
            {
                throw new Exception("set ExecuteScriptInToad in CNSRootManager");
            }
        }

        /// <summary>
        /// This and the following collection properties have no defaults and stay null until
        /// assigned.
        /// </summary>
        public IEnumerable<NodeId> SyncIdList { get; set; }

        public HashSet<SQLObject> TypeList { get; set; }

        public virtual IEnumerable<NodeId> ResolveList { get; set; }

        public Dictionary<NodeId, string> CreateScripts { get; set; }

        public virtual IDictionary<ScriptExecuteTypeInd, ScriptExecuteMarker> ExternalScriptList
        {
            get
            {
                throw new Exception("get ExternalScriptList in CNSRootManager");
            }
            set
            {
                throw new Exception("set ExternalScriptList in CNSRootManager");
            }
        }

        protected internal virtual SerializationBinder ModelBinder
        {
            get
            {
                return null;
            }
        }

        #region ISynchronizeInvoke implementation

        public virtual bool HasFilterComponent
        {
            get { return false; }
        }

        public virtual IFilterComponent FilterComponent
        {
            get
            {
                throw new NotImplementedException();
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        public virtual bool IsItemSelectedForMigration(NodeId iNode)
        {
            throw new NotImplementedException();
        }
        public virtual bool IsItemSelectedForMigration(NodeId iNode, bool withData)
        {
            throw new NotImplementedException();
        }
        public virtual bool IsItemSelectedForMigration(ICNSNode iNode)
        {
            throw new NotImplementedException();
        }
        public virtual bool IsItemSelectedForMigration(ICNSNode iNode, bool withData)
        {
            throw new NotImplementedException();
        }
        public virtual IList<SQLObject> GetDependentObjectsTypes(IList<SQLObject> inputTypes, DBInd dbInd, Version version, bool uses, bool usedBy, bool mutual)
        {
            throw new NotImplementedException();
        }

        public virtual ICNSPair CreatePair(NodeId firstId, NodeId secondId)
        {
            throw new NotImplementedException();            
        }

        public virtual bool IsItemSelectedForMigration(ICNSNode iNode, StateOfObjects state)
        {
            throw new NotImplementedException();            
        }

        public virtual int QuantityOfItemsSelectedForMigration(StateOfObjects state)
        {
            throw new NotImplementedException();
        }

        public virtual Predicate<ICNSPair> IsForObjectCompareReport
        {
            // The default predicate accepts every pair.
            get { return (pair) => { return true; }; }
        }

        public virtual ICNSScript LoadMigrateData(bool Direction, bool isMigratedData)
        {
            return null;
        }

        public virtual ICNSScript UnloadMigrateData(bool Direction, bool isMigratedData)
        {
            return null;
        }
        
        #endregion

        #region Project information object

        public virtual ICNSProject LoadProjectInfo(string path)
        {
            throw new NotImplementedException();
        }

        #endregion

        public virtual void ReassemblePairsTree(ICommandProgress iProgress)
        {
            throw new NotImplementedException();
        }

        public bool Cancelled
        {
            get
            {
                return m_Cancelled;
            }
            set
            {
                m_Cancelled = value;
            }
        }

        /// <summary>
        /// A lazy iterator: GetRootPair, with its possible validation exception, runs on the first
        /// MoveNext, not when this is called. It yields the root pair first and then every item of
        /// the root's item collections.
        /// </summary>
        public IEnumerable<ICNSPair> IterateThroughCheckableObjects()
        {
            var iRootPair = GetRootPair();
            yield return iRootPair;

            if (DBType == DBInd.DB2 || DBType == DBInd.Informix)
            {
                foreach (var iPair in GatherPairsSelectedObjectsFromItemsCollection(iRootPair))
                {
                    yield return iPair;
                }

                // Only for a table root on DB2 or Informix: items under each TSelection child, and
                // on Informix also fragment parts of each TFragment and IFragment children of each
                // Index.
                if (iRootPair.ItemType == SQLObject.Table)
                {
                    if (iRootPair.CollectionPack[SQLObject.TSelection] != null)
                    {
                        foreach (var iTSelectionPair in iRootPair.CollectionPack[SQLObject.TSelection])
                        {
                            foreach (var iPair in GatherPairsSelectedObjectsFromItemsCollection(iTSelectionPair))
                            {
                                yield return iPair;
                            }
                        }
                    }

                    if (DBType == DBInd.Informix && iRootPair.CollectionPack[SQLObject.TFragment] != null)
                    {
                        foreach (var iTFragmentPair in iRootPair.CollectionPack[SQLObject.TFragment])
                        {
                            if (iTFragmentPair.CollectionPack[SQLObject.TFragmentPart] != null)
                            {
                                foreach (var iTFragmentPartPair in iTFragmentPair.CollectionPack[SQLObject.TFragmentPart])
                                {
                                    yield return iTFragmentPartPair;
                                }
                            }
                        }
                    }

                    if (DBType == DBInd.Informix && iRootPair.CollectionPack[SQLObject.Index] != null)
                    {
                        foreach (var iIndexPair in iRootPair.CollectionPack[SQLObject.Index])
                        {
                            if (iIndexPair.CollectionPack[SQLObject.IFragment] != null)
                            {
                                foreach (var iFragmentPair in iIndexPair.CollectionPack[SQLObject.IFragment])
                                {
                                    yield return iFragmentPair;
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                foreach (var iPair in GatherPairsSelectedObjectsFromItemsCollection(iRootPair))
                {
                    yield return iPair;
                }
            }
        }

        private static IEnumerable<ICNSPair> GatherPairsSelectedObjectsFromItemsCollection(ICNSPair iPair)
        {
            // Each element returned by GetItems is cast to PairCollection by the foreach, so any
            // other element type raises InvalidCastException.
            foreach (PairCollection items in iPair.GetItems())
            {
                foreach (var iSelectedObject in items)
                {
                    yield return iSelectedObject;
                }
            }
        }

        public abstract ISnapshotPackage Snapshot { get; set; }

        public abstract ICNSMapper GetDefaultMapping();

        public string StatementDelimiter
        {
            [DebuggerStepThrough]
            get
            {
                AssertConfig.SwitchOn.AssertionTest();
                // The configured delimiter followed by two newlines. For example, an option of ";"
                // yields ";" plus a blank line after each statement.
                return PLSettings.GetOption(PlOptionIdx.GENDDLSTATEMENTDELIM) + Environment.NewLine + Environment.NewLine;
            }
        }

        public abstract IList<ICNSPair> GetFullPairList();
        
        public abstract void LoadModelForSchemaCompare(ICommandProgress progress, bool needReferences, bool isSmokeTest = false);

        /// <summary>
        /// Sets the server first.
        /// </summary>
        /// <param name="connectionOptions">The connection options.</param>
        public abstract ICNSNode SetServerFirst(ConnectionOptions connectionOptions);

        /// <summary>
        /// Sets the server second.
        /// </summary>
        /// <param name="connectionOptions">The connection options.</param>
        public abstract ICNSNode SetServerSecond(ConnectionOptions connectionOptions);

        /// <summary>
        /// Written first by SaveProject.
        /// </summary>
        protected abstract string ProjectHeaderString { get; }

        public abstract void InitPLLogger(ILogger iLogger);

        public abstract ICNSSwitcher Switcher { get; }

        public abstract void GetObjectData(object obj, SerializationInfo info, StreamingContext context);

        public abstract object SetObjectData(object obj, SerializationInfo info, StreamingContext context
            , ISurrogateSelector selector);
    }

#endregion
}
