/*
 * Wraps one ASE database as an explorer node. It reports status flags and icons from the
 * DatabaseData handed to its constructor, lists the child folder nodes the server version
 * supports, reports space usage, and builds create, rename and drop scripts. Init registers the
 * sp_spaceused and log-space SQL texts, so it has to run before any usage property is read. The
 * data-usage properties cache their sp_spaceused results in fields for the object's lifetime,
 * while the transaction-log properties query again on each read. Source reads the database's
 * device segments and turns them into a create database statement, plus alter database statements
 * for later allocations.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Text;
using DevExpress.XtraBars;
using Quest.Common.Util.Extensions;
using Quest.Toad.Controls;
using Quest.Toad.Db;
using Quest.Toad.Dov;
using Quest.Toad.Map;
using Quest.Toad.Net.Contract;
using Quest.Toad.SAP.Doe.ASE;
using Quest.Toad.SAP.Dov.ASE.Database;
using Quest.Toad.SAP.Settings;
using Quest.Toad.SAP.SQL;
using Quest.Toad.SAP.Trl.ASE.AbstractPlan;
using Quest.Toad.SAP.Trl.ASE.Alias;
using Quest.Toad.SAP.Trl.ASE.Default;
using Quest.Toad.SAP.Trl.ASE.Function;
using Quest.Toad.SAP.Trl.ASE.EncryptionKey;
using Quest.Toad.SAP.Trl.ASE.ForeignKey;
using Quest.Toad.SAP.Trl.ASE.Group;
using Quest.Toad.SAP.Trl.ASE.Index;
using Quest.Toad.SAP.Trl.ASE.Java;
using Quest.Toad.SAP.Trl.ASE.MaterializedView;
using Quest.Toad.SAP.Trl.ASE.Procedure;
using Quest.Toad.SAP.Trl.ASE.Rule;
using Quest.Toad.SAP.Trl.ASE.Segment;
using Quest.Toad.SAP.Trl.ASE.Table;
using Quest.Toad.SAP.Trl.ASE.Tabs;
using Quest.Toad.SAP.Trl.ASE.Trigger;
using Quest.Toad.SAP.Trl.ASE.UDDT;
using Quest.Toad.SAP.Trl.ASE.UserMessages;
using Quest.Toad.SAP.Trl.ASE.User;
using Quest.Toad.SAP.Trl.ASE.View;
using Quest.Toad.SAP.Util;
using Quest.Toad.Trl;
using Quest.Toad.Util;
using Sybase.Data.AseClient;

namespace Quest.Toad.SAP.Trl.ASE.Database
{
    /// <summary>
    /// This class is a trl wrapper for database as an element to be shown explorer
    /// </summary>
    public sealed class DatabaseTrl : ObjectTrl, ICloneable, ITrlRename, ITrlDrop, ITrlSource
    {
        /// <summary>
        /// Filled by Init; GetUsageReader runs it against whichever database the connection
        /// currently uses.
        /// </summary>
        public static Sql SQLDatabaseUsage = new Sql(typeof(DatabaseTrl), "SQLDatabaseUsage", "Pull database usage info");
        /// <summary>
        /// Filled by Init; GetTransactionLogReader runs it with the database name as its one
        /// parameter.
        /// </summary>
        public static Sql SQLDatabaseLogSpaceUsage = new Sql(typeof(DatabaseTrl), "SQLDatabaseLogSpaceUsage", "Pull database log space usage info");
        /// <summary>
        /// Can be null if a caller passes null; IsEncrypted and GetTrls check for that, but
        /// the other status properties read it directly.
        /// </summary>
        private DatabaseData _databaseData;//database metadata information
        /// <summary>
        /// Created on first read of DatabaseInfo and reused afterwards.
        /// </summary>
        private DatabaseInfoTrl _dbInfo; //database info tab
        /// <summary>
        /// Stays null until a caller assigns DatabaseEncryption; Clone copies it across.
        /// GenerateSourceForASE dereferences it on 16.0+ servers, so it must be set before Source
        /// is read there.
        /// </summary>
        private DatabaseEncryptionTrl _dbEncryption;
        private string _databaseName;//database name.this element shows on the explorer node with database metadata icon.
        /// <summary>
        /// Cached database_size in MB. Zero means "not read yet", so a database that reports 0 MB
        /// is queried again on every read.
        /// </summary>
        private float databaseSize;
        /// <summary>
        /// The four figures from sp_spaceused's second result set, keyed by column index 0 to 3 and
        /// already converted from KB to MB.
        /// </summary>
        private Dictionary<int, float> usageValues = new Dictionary<int, float>();
        /// <summary>
        /// Constructor of a Database Trl.
        /// </summary>
        /// <param name="conn">Connection object.</param>
        /// <param name="databaseName">Database name.</param>
        /// <param name="databaseData">Database metadata information.</param>
        /// <param name="owner">Database owner.</param>
        public DatabaseTrl(IConnection conn, string databaseName, object databaseData, string owner)
            : base(TrlStrings.CreateNewStringTrl(typeof(DatabaseTrl), databaseName, null, owner, databaseData, conn), conn)
        {
            // A non-null argument of another type throws InvalidCastException here; a null
            // argument is stored as null.
            _databaseData = (DatabaseData)databaseData;
            _databaseName = databaseName;
            _dbEncryption = null;
        }

        /// <summary>
        /// Hides the base Init. It must run once before the usage properties are read, because
        /// those properties only call String on the Sql objects filled here.
        /// </summary>
        public new static void Init()
        {
            var bldrUsage = new StringBuilder();
            bldrUsage.Append("sp_spaceused");
            // Registered for ASE servers from 11.0.0 on. With no arguments, sp_spaceused reports
            // on the current database.
            SQLDatabaseUsage.Add(bldrUsage.ToString(), "ASE", "11.0.0");

            //now the log space
            var bldrLogSpace = new StringBuilder();
            // Sums the sysusages rows whose segmap has bit 4 set (the log segment). Pages are
            // turned into MB as pages times (@@maxpagesize/1024) KB divided by 1024.0; for
            // example, 512 pages of 2048 bytes give 512*2/1024.0 = 1.0 MB. Free space adds the
            // rollback reserve to the free log-segment pages, and used space is the total minus
            // that. The result columns are 0 name, 1 logspace, 2 freelogspace and 3 usedlogspace.
            bldrLogSpace.Append(@"select  
                    name,
                    convert(float,sum (u.size*(@@maxpagesize/1024) / 1024.0)) logspace,
                    convert(float,(lct_admin (""reserved_for_rollbacks"",db.dbid)+lct_admin (""logsegment_freepages"",db.dbid))
                    *(@@maxpagesize/1024) / 1024.0) freelogspace,
                    convert(float,sum (u.size*(@@maxpagesize/1024) / 1024.0)-(lct_admin (""reserved_for_rollbacks"",db.dbid)+lct_admin (""logsegment_freepages"",db.dbid))
                    *(@@maxpagesize/1024) / 1024.0) usedlogspace
                    from master..sysdatabases db
                    left join master..sysusages u on db.dbid=u.dbid and u.segmap&4=4
                    where db.dbid=db_id({{StringQuote(?)}})
                    group by db.dbid");
            SQLDatabaseLogSpaceUsage.Add(bldrLogSpace.ToString(), "ASE", "11.0.0");
        }

        /// <summary>
        /// Display name for user interface purpose.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return _databaseName;
            }
        }

        /// <summary>
        /// Get database metadata information.
        /// </summary>
        public DatabaseData DatabaseData
        {
            get
            {
                return _databaseData;
            }
        }

        /// <summary>
        /// DatabaseName.
        /// </summary>
        public string DatabaseName
        {
            get
            {
                return _databaseName;
            }
        }

        public string Owner
        {
            get
            {
                // The owner is not stored in a field; it is parsed again from the identity string
                // on each read, and the constructor's owner argument went into that string.
                SybaseTrlParser parser = new SybaseTrlParser(Parser.ToString());
                return parser.Owner;
            }
        }

        /// <summary>
        /// Get database description.
        /// </summary>
        public override string Description
        {
            get
            {
                return Name;
            }
        }

        /// <summary>
        /// Get/Set database name which shows in explorer tree node.
        /// The node has Database Image.
        /// </summary>
        public override string Name
        {
            get
            {
                return DatabaseName;
            }
            // The assigned value is discarded, so the name is fixed at construction. GetRenamedTrl
            // builds a new object instead.
            set { }
        }

        /// <summary>
        /// Get the database info trl.
        /// </summary>
        public DatabaseInfoTrl DatabaseInfo
        {
            get { return _dbInfo ?? (_dbInfo = (DatabaseInfoTrl)DatabaseInfoTab.CreateTrl(this, Connection)); }
        }

        /// <summary>
        /// Get the encryption value for this database.
        /// </summary>
        public bool IsEncrypted
        {
            get
            {
                if (_databaseData == null)
                    return false;
                return _databaseData.IsEncrypted;
            }
        }

        /// <summary>
        /// Get/ Set the encryption for this database.
        /// </summary>
        public DatabaseEncryptionTrl DatabaseEncryption
        {
            get { return _dbEncryption; }
            set { _dbEncryption = value; }
        }

        /// <summary>
        /// Get the database permissions for this database.
        /// </summary>
        public ITrl DatabasePermissions
        {
            // A new permissions trl is created on every read; it is not cached.
            get { return ObjectPermissionsTabTrl.CreateTrl(this, Connection); }
        }

        /// <summary>
        /// Get the Single User status for this database.
        /// </summary>
        public bool SingleUser
        {
            get { return _databaseData.SingleUser; }
        }

        /// <summary>
        /// Get the Offline status for this database.
        /// </summary>
        public bool Offline
        {
            get { return _databaseData.Offline; }
        }

        /// <summary>
        /// Get the Load status for this database.
        /// </summary>
        public bool Load
        {
            get { return _databaseData.Load; }
        }

        /// <summary>
        /// Get the Proxy value for this database is Proxy or not.
        /// </summary>
        public bool ProxyDatabase
        {
            get { return _databaseData.ProxyDatabase; }
        }

        /// <summary>
        /// Get the given durability for this database.
        /// </summary>
        public short Durability
        {
            get { return _databaseData.Durability; }
        }

        /// <summary>
        /// Get the DefaultRemoteLocation value for this Proxy database.
        /// </summary>
        public string DefaultRemoteLocation
        {
            get { return _databaseData.DefaultRemoteLocation; }
        }

        /// <summary>
        /// Takes the text before "KB", parses it with the current culture and divides by 1024. For
        /// example, "552 KB" gives 552/1024 ≈ 0.539 MB. If the text has no "KB", IndexOf returns -1
        /// and Substring throws.
        /// </summary>
        private static float ParseSizeValueFromKB(string tStr)
        {
            return float.Parse(tStr.Substring(0, tStr.IndexOf("KB"))) / 1024F;
        }
        /// <summary>
        /// Takes the text before "MB" and parses it with the invariant culture, so "31.25 MB" gives
        /// 31.25.
        /// </summary>
        private static float ParseSizeValueFromMB(string tStr)
        {
            return float.Parse(tStr.Substring(0, tStr.IndexOf("MB")), CultureInfo.InvariantCulture);
        }
        /// <summary>
        /// Because sp_spaceused reports on the current database, the connection is switched to this
        /// database first. It is left on this database afterwards.
        /// </summary>
        private IDataReader GetUsageReader()
        {
            if (!Name.Equals(Connection.CurrentSchema(Connection.Db()))) // data reader will blow if the Schema swapping error accured. To avoid this problem, we set the scheme again.
            {
                Connection.ChangeSchema(Connection.Db(), Name);
            }
            return Connection.Query(SQLDatabaseUsage.String(Connection, false), (object[])null);
        }
        private float DatabaseSize
        {
            get
            {
                // The query runs only while the cached value is still zero.
                if (databaseSize == 0) // query the database
                {
                    using (IDataReader r = GetUsageReader())
                    {
                        if (r.Read())
                        {
                            //data_size           database_size     log_size         reserved_size  unallocated_size
                            //"30.75 MB"         "31.25 MB"         "0.50 MB"         "552 KB"        "31.56 KB"
                            string databaseSizeStr = r.GetString(1);
                            // Column 1 of the first result set is database_size; in the sample
                            // above it gives 31.25.
                            databaseSize = ParseSizeValueFromMB(databaseSizeStr);
                        }
                    }
                }
                return databaseSize;
            }
        }
        private float ExtractUsageData(int index)
        {
            // On the first miss, one query fills all four entries, so later calls for any of the
            // indexes 0 to 3 hit the cache. If the second result set has no row, nothing is added
            // and the lookup below throws KeyNotFoundException.
            if (!usageValues.ContainsKey(index)) // query the database
            {
                using (IDataReader r = GetUsageReader())
                {
                    // The usage figures come from sp_spaceused's second result set, not the first
                    // one used by DatabaseSize.
                    if (r.NextResult() && r.Read())
                    {
                        for (int i = 0; i < 4; i++)
                        {
                            string readerStr = r.GetString(i);
                            float calculatedValue = ParseSizeValueFromKB(readerStr);
                            // Add throws on a duplicate key. Callers only pass indexes 0 to 3, so
                            // the loop runs at most once per object.
                            usageValues.Add(i, calculatedValue);
                        }
                    }
                }
            }
			return usageValues[index];
        }
        public float DataUsageMB
        {
            get
            {
                return ExtractUsageData(1);
            }
        }
        public float IndexesUsageMB
        {
            get
            {
                return ExtractUsageData(2);
            }
        }
        public float DataUnusedMB
        {
            get
            {
                return ExtractUsageData(3);
            }
        }
        public float DataUnreservedMB
        {
            get
            {
                // Database size minus the value at index 0. For example, 31.25 MB − 552/1024 MB ≈
                // 30.71 MB.
                return DatabaseSize - ExtractUsageData(0);
            }
        }
        private IDataReader GetTransactionLogReader()
        {
            var name = Name;
            // Brackets are removed only when the name both starts and ends with one, and then
            // every bracket goes, because the name is fed to db_id as a quoted string.
            if (name.StartsWith("[") && name.EndsWith("]"))
            {
                name = name.Replace("[", "").Replace("]", "");
            }

            return Connection.Query(SQLDatabaseLogSpaceUsage.String(Connection, false), name);
        }
        /// <summary>
        /// Runs the log-space query again on every call and returns one float column from its first
        /// row; index 2 is free space and index 3 is used space.
        /// </summary>
        private float GetTransactionLogData(int index)
        {
            using (IDataReader r = GetTransactionLogReader())
            {
                r.Read();
                return r.GetFloat(index);
            }
        }
        public float TransactionLogUsedMB
        {
            get
            {
                //Do this for user's who does have permission on Syslogs,Systransctions or syssegments.
                return GetTransactionLogData(3);
            }
        }
        public float TransactionLogUnusedMB
        {
            get
            {
                //Do this for user's who does have permission on Syslogs,Systransctions or syssegments.
                return GetTransactionLogData(2);
            }
        }
        /// <summary>
        /// Get the database status.
        /// </summary>
        public string DatabaseStatus
        {
            get
            {
                // Earlier checks win in this chain: Load, then Offline, Proxy, single user and
                // durability 5. After the chain, durability 6 and then IsEncrypted overwrite
                // whatever it picked. For example, an encrypted offline database shows
                // "Encrypted". A null DatabaseData throws here.
                string databaseStatus = "Normal";
                if (DatabaseData.Load)
                    databaseStatus = "Load";
                else
                    if (DatabaseData.Offline)
                        databaseStatus = "Offline";
                    else
                        if (DatabaseData.ProxyDatabase)
                            databaseStatus = "Proxy";
                        else if (this.DatabaseData.SingleUser)
                            databaseStatus = "Single User";
                        else if (Durability == 5)//shutdown
                            databaseStatus = "Backup";
                if (Durability == 6)//no Recovery
                    databaseStatus = "Restoring Overlay";
                if (IsEncrypted)
                    databaseStatus = "Encrypted";

                return databaseStatus;
            }
        }
        /// <summary>
        /// Builds the child folder nodes shown under the database. The analyst app gets a shorter
        /// fixed list; other apps get the full list plus nodes that depend on the server version.
        /// </summary>
        public override TrlCollection GetTrls()
        {
			// A database in the load state gets no children, so none of the child lists are
			// queried.
			if (_databaseData != null && _databaseData.Load)
				return new TrlCollection();
			TrlCollection trlCollection;
            if (MapValidation.IsAnalystsApp())
            {
                trlCollection = new TrlCollection
                {
                    DatabaseInfoTab.CreateTrl(this, Connection),
                    DatabaseScriptViewControl.CreateTrl(this, Connection),
                    new TableListTrl(DatabaseName, Connection),
                    new ViewListTrl(DatabaseName, Connection),
                    new TriggerListTrl(DatabaseName,Connection),
                    new UserListTrl(DatabaseName, Connection),
                    new ProcedureListTrl(DatabaseName,Connection),
                    new FunctionListTrl(DatabaseName,Connection)
                };

            }
            else
            {
                //Add the TRLs
                trlCollection = new TrlCollection
                {
                    DatabaseInfoTab.CreateTrl(this, Connection),
                    DatabaseInfoTab.CreatePlacementTrl(this, Connection),
                    DatabaseInfoTab.CreateSpaceUsageTrl(this, Connection),
                    DatabaseScriptViewControl.CreateTrl(this, Connection),
                    new TableListTrl(DatabaseName, Connection),
                    new ViewListTrl(DatabaseName, Connection),
                    new IndexListTrl(DatabaseName, Connection),
                    new ForeignKeyListTrl(DatabaseName, Connection),
                    new TriggerListTrl(DatabaseName,Connection),
                    new UserListTrl(DatabaseName, Connection),
                    new AliasListTrl(DatabaseName,Connection),
                    new UserMessagesListTrl(DatabaseName,Connection),
                    new GroupListTrl(DatabaseName,Connection),
                    new ProcedureListTrl(DatabaseName, Connection),
                    new ExtendedStoredProcedureListTrl(DatabaseName, Connection),
                    new DefaultListTrl(DatabaseName,Connection),
                    new RuleListTrl(DatabaseName,Connection),
                    new UserDefinedDatatypeListTrl(DatabaseName,Connection),
                    new SegmentListTrl(DatabaseName,Connection),
                    new AbstractPlanListTrl(DatabaseName,Connection),
                    new JavaJarListTrl(DatabaseName,Connection)

                };
                // Position 15 falls between ExtendedStoredProcedureListTrl and DefaultListTrl.
                // This insert has to come before the materialized-view insert at 6; in the other
                // order, it would land one slot earlier.
                if (Connection.Version > new DatabaseVersion(12,5,4))
                    trlCollection.Insert(15, new FunctionListTrl(DatabaseName, Connection));
                
                // Appended at the end, for servers newer than 12.5.3.
                if (Connection.Version > new DatabaseVersion(12,5,3))
                    trlCollection.Add(new EncryptionKeyListTrl(DatabaseName, Connection));

                //ASE 15.7 GA or later versions.
                if (Connection.Version >= new DatabaseVersion(15, 7, 0))
                {
                    var isESDVersion = false;

                    // The third '/'-separated part of the exact version string is searched for
                    // "ESD#", so the string must have at least three parts. Only the text after
                    // "ESD#" is parsed, and it must be a number on its own. "SMP ESD#4" gives 4,
                    // but "ESD#4 SP" fails to parse and leaves isESDVersion false.
                    var serverVersion = ((SybaseConnection)Connection).ExactServerVersion.Split('/');
                    var esdSp = serverVersion[2];
                    double esdNumber;

                    //Check to see if the server is an ESD/SP version
                    if (esdSp.IndexOf("ESD#") > -1 &&
                        double.TryParse(esdSp.Substring(esdSp.IndexOf("ESD#") + 4), NumberStyles.Any, CultureInfo.InvariantCulture, out esdNumber))
                    {
                        isESDVersion = esdNumber >= 2;
                    }

                    //Materialized view is not supported on ESD less than 2(SP100), but it supported on 16.0.
                    if (isESDVersion || Connection.Version >= new DatabaseVersion(16, 0))
                        trlCollection.Insert(6, new MaterializedViewListTrl(DatabaseName, Connection));
                }
                    
            }


            return trlCollection;
        }

        public override bool InSchema
        {
            get
            {
                return false;
            }
        }

        public override string ParentDescription
        {
            get
            {
                return null;
            }
        }
        public override string SubFolder
        {
            get
            {
                // With system folders switched on, well-known database names (matched
                // case-insensitively) are grouped into localized subfolders; every other name
                // returns null.
                if (SybaseSettings.Instance.UseSystemFolders)
                {
                    if (DatabaseName.In(new[] { "master", "model", "sybsystemprocs", "sybsystemdb", "tempdb", "sybpcidb" },
                            StringComparison.InvariantCultureIgnoreCase))
                        return Global.GetString("System Databases");
                    if (DatabaseName.Equals("sybsecurity", StringComparison.InvariantCultureIgnoreCase))
                        return Global.GetString("Auditing Databases");
                    if (DatabaseName.In(new[] { "pubs2", "pubs3" }, StringComparison.InvariantCultureIgnoreCase))
                        return Global.GetString("Sample Databases");
                    if (DatabaseName.Equals("dbccdb", StringComparison.InvariantCultureIgnoreCase))
                        return Global.GetString("DBCC Databases");
                    if (DatabaseName.Equals("sybmgmtdb", StringComparison.InvariantCultureIgnoreCase))
                        return Global.GetString("Job Scheduler Databases");
                }

                return null;
            }
        }
        public override int ImageIndex
        {
            get
            {
                // The order differs from DatabaseStatus: Offline comes first, and Proxy comes
                // after single user and durability. For example, a single-user proxy database
                // shows the single-user icon but the status "Proxy".
                if (Offline)
                    return (int)ToadImages.Cursor40;
                if (Load)
                    return (int)ToadImages.RedLampOn16;
                if (SingleUser)
                    return CompositeImageManager.CompositeImageIndex((int)ToadImages.Key16, (int)ToadImages.DatabaseFolderODS);
                if (Durability == 5)//shutdown
                    return (int)ToadImages.GreenLampOn16;
                if (Durability == 6)//no Recovery
                    return CompositeImageManager.CompositeImageIndex((int)ToadImages.OverlayError16, (int)ToadImages.DatabaseFolderODS);
                if (ProxyDatabase)
                    return (int)ToadImages.FolderLinkODS;
                if (IsEncrypted)
                    return CompositeImageManager.CompositeImageIndex((int)ToadImages.BlueKeyLock, (int)ToadImages.DatabaseFolderODS);

                return (int)ToadImages.DatabaseFolderODS;
            }
        }

        public override int SelectedImageIndex
        {
            get
            {
                return ImageIndex;
            }
        }

        public override int StateImageIndex
        {
            get
            {
                return -1;
            }
        }

        /// <summary>
        /// The clone of this TRL.
        /// </summary>
        public object Clone()
        {
            // Passes the same DatabaseData and DatabaseEncryption references. The owner comes from
            // the parsed identity string.
            return new DatabaseTrl(Connection, DatabaseName, DatabaseData, Owner) { DatabaseEncryption = DatabaseEncryption };
        }

        /// <summary>
        /// Generate the rename script.
        /// </summary>
        /// <param name="newName">New database name.</param>
        public string GetRenameSQL(string newName)
        {
            // On 12.5.0 and earlier, the script puts the database in single-user mode,
            // checkpoints, renames it, switches back to master, clears single-user mode on the new
            // name and checkpoints again. Later versions use the same sequence without the
            // checkpoints and without the second use master.
            AseSqlBuilder bldr = new AseSqlBuilder(Connection){Batch = true};
            if (Connection.Version <= new DatabaseVersion(12,5,0))
            {
                bldr.Use("master")
                    //SetDbOption
                    .SetDbOption(Name, "single user", "true")
                    //CheckPoint.
                    .CheckPoint(Name)
                    //RenameDatabase.
                    .RenameDatabase(Name, newName)
                    .Use("master")
                    .SetDbOption(newName, "single user", "false")
                    .CheckPoint(newName);
            }
            else
            {
                bldr.Use("master")
                    //SetDbOption
                    .SetDbOption(Name, "single user", "true")
                    //RenameDatabase
                    .RenameDatabase(Name, newName)
                    //SetDbOption
                    .SetDbOption(newName, "single user", "false");
            }
            return bldr.ToString();
        }
        public ITrl GetRenamedTrl(string newName)
        {
            // The new object keeps this object's metadata. The owner comes from Parser.Extra[0]
            // when it is there, or is empty otherwise.
            return new DatabaseTrl(Connection, newName, _databaseData, Parser != null && Parser.Extra != null && Parser.Extra.Length >= 1 ? Parser.Extra[0] : string.Empty);
        }
        /// <summary>
        /// The options are ignored; the script is a single drop database without batch separators.
        /// </summary>
        public string GetDropSql(object options)
        {
            AseSqlBuilder bldr = new AseSqlBuilder(Connection) { Batch = false };
            bldr.DropDatabase(Name);

            return bldr.ToString();
        }
        /// <summary>
        /// No other objects are dropped along with the database.
        /// </summary>
        public ITrl[] GetDropExtraTrls(object options)
        {
            return null;
        }
        /// <summary>
        /// Returns the source of this object
        /// </summary>
        public string Source
        {
            get
            {
                return GenerateSourceForASE();
            }
        }
        /// <summary>
        /// Writes create [inmemory] database, then the on and log on clauses for the earliest
        /// device allocations, then durability or proxy options, then encryption. Next come the
        /// batch terminator and alter database statements for temp and later allocations.
        /// </summary>
        private string GenerateSourceForASE()
        {
            //Data files
            var buff = new StringBuilder();
            if (DatabaseData.IsInMemory)
            {
                buff.AppendFormat("create inmemory database {0}", Name).AppendLine();
            }
            else
            {
                buff.AppendFormat("create database {0}", Name).AppendLine();
            }
            List<Device> devices = new List<Device>();
            // Device rows are read by column: 0 type, 1 size in KB (converted to MB), 3 device
            // name, 4 physical name, 5 control type and 7 creation date. Vdevno is not filled.
            using (var r = Connection.Query(DatabaseListTrl.DatabaseDeviceSegmentInfo.String(Connection, false), Connection.Scheme.Unquote(Connection, Name, true)))
            {
                while (r.Read())
                {
                    var size = HelperFunctions.ConvertKB((AseDecimal)r.GetValue(1), HelperFunctions.FileSizeUoM.MB);
                    devices.Add(
                        new Device
                        {
                            DeviceType = r.GetInt32(0),
                            DeviceName = $"[{r.GetString(3)}] = '{size.ToString(CultureInfo.InvariantCulture)}{"M"}'",
                            Name = r.GetString(3),
                            PhysName = r.GetString(4),
                            Cntrltype = r.GetInt32(5),
                            Size = size,
                            CreateDate = r.GetDateTime(7)
                        });
                }
            }

            var on = new StringBuilder();
            var log = new StringBuilder();
            var alterDbOnStart = new StringBuilder();
            var alterDb = new StringBuilder();
            // The earliest creation date marks the allocations made by create database itself;
            // later allocations become alter database statements. An empty list leaves minTime at
            // MinValue and both loops do nothing.
            var minTime = devices.Count < 1 ? DateTime.MinValue : devices[0].CreateDate;
            foreach (var d in devices)
            {
                if (d.CreateDate < minTime)
                {
                    minTime = d.CreateDate;
                }
            }
            foreach (var device in devices)
            {
                // Type 3 or any type above 7 counts as data, 4 as log and 7 as temp. The first
                // entry gets the "on" or "log on" prefix and later ones a comma.
                if (device.CreateDate == minTime && (device.DeviceType.Equals(3) || device.DeviceType > 7)) // data type
                    on.AppendFormat(on.Length > 0 ? ", {0}" : "on {0}", device.DeviceName);

                if (device.CreateDate == minTime && device.DeviceType.Equals(4)) // log type
                    log.AppendFormat(log.Length > 0 ? ", {0}" : "log on {0}", device.DeviceName);

                // Temp allocations go into a single alter database ... on statement whatever their
                // date, listing each device after a comma.
                if (device.DeviceType.Equals(7)) // temp type
                {
                    if (alterDbOnStart.Length > 0)
                        alterDbOnStart.AppendFormat(", {0}", device.DeviceName);
                    else
                        alterDbOnStart.AppendFormat("alter database {0} on {1}", Name, device.DeviceName);
                }
                else
                {
                    // Each later data or log allocation gets its own alter database statement
                    // ending with the batch terminator; other types are skipped.
                    if (device.CreateDate != minTime) // other and proxy_ type
                    {
                        if (device.DeviceType.Equals(3) || device.DeviceType > 7) // data type
                            alterDb.AppendFormat("alter database {0} on {1}\n{2}\n", Name, device.DeviceName, Connection.BatchTerminator);
                        else
                        if (device.DeviceType.Equals(4)) // log type
                            alterDb.AppendFormat("alter database {0} log on {1}\n{2}\n", Name, device.DeviceName, Connection.BatchTerminator);
                    }
                }

            }

            if (on.Length > 0)
                buff.Append(on.ToString()).AppendLine();
            // When no data device dates from creation but temp devices exist, every device of any
            // type is listed in the on clause.
            if (on.Length == 0 && alterDbOnStart.Length > 0) // system db: proxy_db, model, tempdb, sybsystemdb, master,probe205
            {
                var tempDevice = new StringBuilder();
                foreach (var device in devices)
                {
                    tempDevice.AppendFormat(tempDevice.Length > 0 ? ", {0}" : "on {0}", device.DeviceName);

                }
                buff.Append(tempDevice.ToString()).AppendLine();
            }

            if (log.Length > 0)
                buff.Append(log.ToString()).AppendLine();

            // The durability clause is written only for non-proxy databases on 15.5 and later;
            // proxy databases get their default location and for proxy_update instead.
            if (!DatabaseData.ProxyDatabase)
            {
                if (Connection.Version >= new DatabaseVersion(15, 5, 0))
                    buff.Append(this.WithDuribility()).AppendLine();
            }
            else
            {
                buff.AppendLine($"with default_location '{DatabaseData.DefaultRemoteLocation}'");
                buff.AppendLine("for proxy_update");
            }

            if (Connection.Version >= new DatabaseVersion("16.0") &&
                DatabaseEncryption.IsEncrypted)
            {
                buff.AppendFormat("encrypt with {0}\n", DatabaseEncryption.KeyName);
            }

            buff.AppendLine(Connection.BatchTerminator).AppendLine();
            // Both alter sections are written only when the on clause is non-empty, so they are
            // left out when the fallback device list was used.
            if (alterDbOnStart.Length > 0 && on.Length > 0) // tempdb
                buff.Append(alterDbOnStart.ToString()).AppendLine().AppendLine(Connection.BatchTerminator);
            if (alterDb.Length > 0 && on.Length > 0) // general , model
                buff.Append(alterDb.ToString());

            // Trim removes the trailing line breaks left by the last appended statement.
            return buff.ToString().Trim();

        }
        /// <summary>
        /// Maps durability 5 to at_shutdown and 6 to no_recovery; 1 and any other value give full.
        /// </summary>
        private string WithDuribility()
        {
            string duribility = "full";
            if (Durability == 1)
                duribility = "full";
            else if (Durability == 5)
                duribility = "at_shutdown";
            else if (Durability == 6)
                duribility = "no_recovery";

            return $"with durability = {duribility}";
        }
        /// <summary>
        /// Returns the source of this object to recreate a database.
        /// </summary>
        public string RecreateSource
        {
            get
            {
                return Source;
            }
        }
    }

    /// <summary>
    /// One row of a database's device segment information, used to build the on, log on and alter
    /// database clauses. DeviceName holds the formatted clause fragment, not the bare name.
    /// </summary>
    public struct Device
    {
        public int DeviceType { get; set; }
        public string DeviceName { get; set; }
        public string Name { get; set; }
        public string PhysName { get; set; }
        public double Size { get; set; }
        public int Cntrltype { get; set; }
        public int Vdevno { get; set; }
        public DateTime CreateDate { get; set; }


    }
}
