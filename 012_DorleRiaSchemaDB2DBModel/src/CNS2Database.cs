/*
 * Models a DB2 database as the root node of a schema tree. It holds database-level settings, three
 * tablespace storage definitions and a CollectionPack of child-node collections keyed by object
 * type. Add, Remove, FindNode and CreateAddNode share one routing rule: a node whose mapped type
 * has a database-level collection is kept here (tablespaces on z/OS excepted), and any other node
 * goes under the node named by its id's parent part, with phantom placeholders created for parents
 * not yet present. OnCreated must register the collections before the typed collection properties
 * or routing are used, and ClearContent runs it again after emptying them. CNS2TSDefinition
 * renders a tablespace's MANAGED BY storage clause as script text, and CopyTo, CopyAll and
 * GetDifferences clone and compare databases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.Pl.DBModel;
using DorleRia.General.SysInterfaces;
using System.Xml.Serialization;
using System.Collections;
using System.IO;
using System.Collections.ObjectModel;
using DorleRia.Schema.DB2.DBModel.SingleTree.ModelDifferencesBaseClasses;
using System.Globalization;
using Quest.Toad.Util;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// database object
    /// </summary>
    public class CNS2Database : CNS2NodeWithPlainCollection, ICNSContainer, ICNSModelDifferences
    {
        /// <summary>
        /// Empty through DB_AND_DBM take the implicit values 0 to 3, and Dictionary is pinned to 4,
        /// the next value in that sequence.
        /// </summary>
        public enum ApplyInd
        {
            Empty,
            NONE,
            DB_ONLY,
            DB_AND_DBM,
            // members the DB2 plug-in (055) uses
            Dictionary = 4,
        }
        /// <summary>
        /// create new database object
        /// </summary>
        public CNS2Database() { }
        /// <summary>
        /// structure contain information about storage parameters for tablespace.
        /// </summary>
        public class CNS2TSDefinition
        {
            /// <summary>
            /// A freshly constructed NumberFormatInfo holds culture-invariant defaults. Doubles
            /// formatted with it, such as OVERHEAD and TRANSFERRATE in ScriptCreate, therefore use
            /// '.' as the decimal point whatever the thread culture is.
            /// </summary>
            private static readonly System.Globalization.NumberFormatInfo fi = new System.Globalization.NumberFormatInfo { CurrencyDecimalSeparator = "." };
            /// <summary>
            /// Type of managing db
            /// </summary>
            public enum TSManagedBy
            {
                /// <summary>
                /// no managing db type
                /// </summary>
                None,
                /// <summary>
                /// automatically
                /// </summary>
                Automatic,
                /// <summary>
                /// by the system
                /// </summary>
                System,
                /// <summary>
                /// by the database
                /// </summary>
                Database,
            }
            /// <summary>
            /// type of container
            /// </summary>
            public enum TSContainerType
            {
                /// <summary>
                /// file
                /// </summary>
                FILE,
                /// <summary>
                /// device
                /// </summary>
                DEVICE,
                /// <summary>
                /// File and Device are aliases that share the underlying values of FILE and DEVICE,
                /// so both spellings compare equal and parse to the same value.
                /// </summary>
                File = FILE,
                Device = DEVICE,
            }
            /// <summary>
            /// storing parametrs for managed by Database
            /// </summary>
            public struct DBUsingParamsStr
            {
                /// <summary>
                /// One DATABASE USING container entry: its kind, container string and page count,
                /// which ScriptCreate renders as kind, quoted string and number. Because this is a
                /// struct, copying a list of entries gives independent values.
                /// </summary>
                private TSContainerType type;
                private string containerString;
                private long numberOfPage;
                /// <summary>
                /// All three fields are set at once, so an entry built here needs no further
                /// property assignments before it is scripted.
                /// </summary>
                public DBUsingParamsStr(TSContainerType type, string container, long number)
                {
                    this.type = type;
                    containerString = container;
                    numberOfPage = number;
                }
                public TSContainerType Type
                {
                    get { return type; }
                    set { type = value; }
                }
                public string ContainerString
                {
                    get { return containerString; }
                    set { containerString = value; }
                }
                public long NumberOfPage
                {
                    get { return numberOfPage; }
                    set { numberOfPage = value; }
                }
            }
            /// <summary>
            /// type of managing
            /// </summary>
            public TSManagedBy Using { get; set; }

            /// <summary>
            /// Holds the container paths written, quoted, after SYSTEM USING.
            /// </summary>
            private List<string> m_Containers;
            /// <summary>
            /// file or device containers for Tablespace
            /// </summary>
            public List<string> Containers
            {
                // The null-coalescing assignment creates the list on first read and returns that
                // same instance afterwards, so callers add to it directly; there is no setter to
                // replace it.
                get { return m_Containers ?? (m_Containers = new List<string>()); }
            }

            
            /// <summary>
            /// Used for DATABASE managed tablespaces, while the Containers list serves SYSTEM
            /// managed ones.
            /// </summary>
            private List<DBUsingParamsStr> m_DBUsingParams;
            /// <summary>
            /// parameters of file or device containers for Tablespace
            /// </summary>
            public List<DBUsingParamsStr> DBUsingParams
            {
                get { return m_DBUsingParams ?? (m_DBUsingParams = new List<DBUsingParamsStr>()); }
            }
            /// <summary>
            /// page size that is used 
            /// </summary>
            public int Extentsize { get; set; }
            /// <summary>
            /// the number of pages that are read by prefetchers
            /// </summary>
            public SizeExt Prefetchsize { get; set; }
            /// <summary>
            /// number that represents I/O controller overhead, seek time and latency time of the storage device
            /// </summary>
            public double Overhead { get; set; }
            public double Transferrate { get; set; }
            /// <summary>
            /// flag of I/O caching
            /// </summary>
            public bool Caching { get; set; }
            /// <summary>
            /// When true, ScriptCreate writes AUTORESIZE YES, unless the tablespace is temporary
            /// and uses automatic storage.
            /// </summary>
            public bool Autoresize { get; set; }

            /// <summary>
            /// Specifies the initial size of the file.
            /// </summary>
            public SizeExt Initialize { get; set; }

            /// <summary>
            /// Specifies the amount by which the table space's size is increased when automatic resizing is performed.
            /// </summary>
            public SizeExt Increasesize { get; set; }

            /// <summary>
            /// Indicate the maximum size the file is allowed to grow to. Number of bytes represented as an integer.
            /// </summary>
            public SizeExt Maxsize { get; set; }

            /// <summary>
            ///  temprorary tablespace flag
            /// </summary>
            public bool IsTemporaryTS { get; set; }
            /// <summary>
            /// create defintion from internal parametrs
            /// </summary>
            /// <param name="iSB"></param>
            public void ScriptCreate(IScriptBuilder iSB)
            {
                iSB.Append(@"
    MANAGED BY
");
                // Each container is appended with a 9-character separator in front (comma, CR, LF
                // and six spaces). Substring(9) later strips it from the first entry only, leaving
                // the separators between entries.
                string containerStr = "";

                // None matches no case, so nothing follows MANAGED BY and containerStr stays
                // empty. Automatic writes AUTOMATIC STORAGE with no container list.
                switch (Using)
                {
                    case TSManagedBy.System:
                        iSB.Append("    SYSTEM USING");
                        foreach (string str in m_Containers)
                        {
                            // Example: containers /a and /b give SYSTEM USING('/a', followed by a
                            // new line and '/b'), with each later entry indented six spaces.
                            containerStr += string.Format(",\r\n      '{0}'", str);
                        }
                        break;
                    case TSManagedBy.Database:
                        iSB.Append("    DATABASE USING");
                        foreach (DBUsingParamsStr dbp in m_DBUsingParams)
                        {
                            // Writes the enum name of Type, the quoted container and the page
                            // count, for example FILE 'c1' 1000.
                            containerStr += string.Format(",\r\n      {0} '{1}' {2}",
                                dbp.Type, dbp.ContainerString, dbp.NumberOfPage);
                        }                        
                        break;
                    case TSManagedBy.Automatic: 
                        iSB.Append("    AUTOMATIC STORAGE");
                        break;
                }
                // A list is produced only by SYSTEM or DATABASE with at least one entry. It is
                // appended in parentheses directly after USING, with no space.
                if (containerStr.Length > 0)
                {
                    iSB.Append(string.Format("({0})", containerStr.Substring(9)));
                }

                // This clause and the four after it are written for every managing type, None
                // included.
                iSB.Append("\r\n    EXTENTSIZE " + Extentsize.ToString());
                // SizeExt text such as 32K becomes 32 K before it is written.
                iSB.Append("\r\n    PREFETCHSIZE " + CreateDBAdjust(Prefetchsize.ToString()));
                iSB.Append("\r\n    OVERHEAD " + Overhead.ToString(fi));
                iSB.Append("\r\n    TRANSFERRATE " + Transferrate.ToString(fi));
                // Caching true gives FILE SYSTEM CACHING, and false gives NO FILE SYSTEM CACHING.
                iSB.Append(string.Format("\r\n    {0}FILE SYSTEM CACHING", Caching ? "" : "NO "));
                // Temporary tablespaces with automatic storage stop here, so AUTORESIZE and the
                // size clauses are never written for them, even when those properties are set.
                if (IsTemporaryTS && Using == TSManagedBy.Automatic)
                {
                    //if attribute for temprory use is positive AND
                    //storage manager is AUTO
                    return;
                }

                // The clause is appended only when Autoresize is true, so the text that appears is
                // always AUTORESIZE YES; false omits the clause.
                if (Autoresize)
                {
                    iSB.Append(string.Format("\r\n    AUTORESIZE {0}",
                        Autoresize ? "YES" : "NO"));
                }
                // A zero or negative initial size omits INITIALSIZE entirely.
                if (Initialize.Value > 0)//not checking units - because (long) cannot contain any size in unit
                {
                    // Example: an Initialize value that prints as 100M is written as INITIALSIZE
                    // 100 M.
                    iSB.Append("\r\n    INITIALSIZE " + CreateDBAdjust(Initialize.ToString()));
                }
                // The same rule holds for the increase: only a positive Value produces
                // INCREASESIZE, with its unit spaced out by CreateDBAdjust.
                if (Increasesize.Value > 0)
                {
                    iSB.Append("\r\n    INCREASESIZE " + CreateDBAdjust(Increasesize.ToString()));
                }
                if (Maxsize.Value > 0)//not checking units - because (long) cannot contain any size in unit
                {
                    iSB.Append("\r\n    MAXSIZE " +
                        (Maxsize.Value == 0 ? "NONE" :
                        CreateDBAdjust(Maxsize.ToString())));
                }
            }
            /// <summary>
            /// ads bind space to sizeSring for script building
            /// </summary>
            /// <param name="sizeString"></param>
            /// <returns></returns>
            private string CreateDBAdjust(string sizeString)
            {
                // Looks at the last character for a K, M or G unit and inserts a space before it,
                // so 512M becomes 512 M. The check is case-sensitive, so a lower-case unit is not
                // spaced.
                if (sizeString.EndsWith("K") || sizeString.EndsWith("M") || sizeString.EndsWith("G"))
                {
                    return sizeString.Insert(sizeString.Length - 1," ");
                }
                // Otherwise a PERCENT suffix is split off, so 10PERCENT becomes 10 PERCENT. A
                // string with no unit, or one that starts with PERCENT (pos 0), is returned
                // unchanged.
                int pos = sizeString.LastIndexOf("PERCENT",StringComparison.InvariantCulture);
                if (pos > 0)
                {
                    return sizeString.Insert(pos," ");
                }
                return sizeString;
            }

            /// <summary>
            /// Copies every storage setting onto target. The contents of its container and
            /// parameter lists are replaced, but the target keeps its own list instances.
            /// </summary>
            public void CopyTo(CNS2TSDefinition target)
            {
                target.Using = Using;
                // The source list is snapshotted before the target is cleared. Without this,
                // calling CopyTo with target equal to this would clear the entries before copying
                // them back.
                List<string> tmpContainers = new List<string>(Containers);
                target.Containers.Clear();
                target.Containers.AddRange(tmpContainers);
                // The struct entries are copied by value, so later edits to either definition's
                // parameter entries do not affect the other.
                List<DBUsingParamsStr> tmpUsings = new List<DBUsingParamsStr>(DBUsingParams);
                target.DBUsingParams.Clear();
                target.DBUsingParams.AddRange(tmpUsings);
                target.Extentsize = Extentsize;
                target.Prefetchsize = Prefetchsize;
                target.Overhead = Overhead;
                target.Transferrate = Transferrate;
                target.Caching = Caching;
                target.Autoresize = Autoresize;
                target.Initialize = Initialize;
                target.Increasesize = Increasesize;
                target.Maxsize = Maxsize;
                target.IsTemporaryTS = IsTemporaryTS;
            }
        }
        /// <summary>
        /// The database is the root of the tree, so it reports itself as its own parent database.
        /// </summary>
        public override CNS2Database ParentDatabase
        {
            get { return this; }
        }
        public bool AtDBPartitionNum { get; set; }
        
        private bool m_AutomaticStorage;
        [PropertyCompare]
        public bool AutomaticStorage
        {
            get { return m_AutomaticStorage; }
            set { m_AutomaticStorage = value; }
        }

        /// <summary>
        /// Created on first read like the other list properties. CopyTo copies its contents, and
        /// GetDifferences compares it with the other database's paths.
        /// </summary>
        private List<string> m_Paths;
        public List<string> Paths
        {
            get { return m_Paths ?? (m_Paths = new List<string>()); }
        }
        [PropertyCompare]
        public string DBPath { get; set; }

        [PropertyCompare]
        public string DBName { get; set; }
        [PropertyCompare]
        public string LocalAlias { get; set; }
        [PropertyCompare]
        public string Codeset { get; set; }

        [PropertyCompare]
        public string Territory { get; set; }

        [PropertyCompare]
        public string CollateUsing { get; set; }

        [PropertyCompare]
        public string Reval { get; set; }
        /// <summary>
        /// IMMEDIATE, DEFERRED, DEFERRED_FORCE, INSPECTED
        /// </summary>
        public bool HasAutoRevalidation
        {
            // Only these three exact, case-sensitive values count. INSPECTED, null or any other
            // text yields false.
            get { return (Reval == "IMMEDIATE" || Reval == "DEFERRED" || Reval == "DEFERRED_FORCE"); } 
        }

        public string StringUnit { get; set; }
        /// <summary>
        /// A unit of storage for table spaces in the database (4096, 8192, 16384, or 32768)
        /// </summary>
        [PropertyCompare]
        public SizeExt PageSize { get; set; }
        
        /// <summary>
        /// The default number of SMS containers assigned to each database partition for each SMS table space in the database.
        /// </summary>
        [PropertyCompare]
        public int NumSegs { get; set; }

        /// <summary>
        /// default extent size in pages for each database partition of each table space created in the database.
        /// </summary>
        [PropertyCompare]
        public int DftExtentSz { get; set; }
        /// <summary>
        /// restrictive access database 
        /// </summary>
        [PropertyCompare]
        public bool Restrictive { get; set; }

        /// <summary>
        /// catalog tablespace
        /// </summary>
        public CNS2TSDefinition CatalogTS { get; set; }
        /// <summary>
        /// user tablespace
        /// </summary>
        public CNS2TSDefinition UserTS { get; set; }
        /// <summary>
        /// temp tablespace
        /// </summary>
        public CNS2TSDefinition TempTS { get; set; }

        /// <summary>
        /// Created on first read through AutoUsings. CopyTo gives the target a new dictionary built
        /// from these entries, so the two databases never share one instance.
        /// </summary>
        private Dictionary<string, string> m_AutoUsings;
        public Dictionary<string, string> AutoUsings
        {
            get { return m_AutoUsings ?? (m_AutoUsings = new Dictionary<string,string>()); }
        }

        [PropertyCompare]
        public ApplyInd Apply { get; set; }

        /// <summary>
        /// Compare properties with another node
        /// </summary>
        /// <param name="iNodeTarget">another node</param>
        /// <returns>result of comparision</returns>
        protected override InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, InnerCompareModifierInd indCompareModifier)
        {
            // With the migration option on, every comparison reports that an ALTER is needed
            // without looking at any property; otherwise the base comparison decides. RootManager
            // must be set before comparing.
            if (RootManager.PLSettings.GetBoolean(PlOptionIdx.SCHEMA_eqMigration))
            {
                return InnerCompareStatusInd.NonEqual_AlterNeeds;
            }
            return base.CompareProperties(iNodeTarget,indCompareModifier);
        }


        /// <summary>
        /// The database references no other node, so this sequence is always empty.
        /// </summary>
        public override IEnumerable<ICNSNode> References
        {
            get
            {
                yield break;
            }
        }

        /// <summary>
        /// Runs when the garbage collector finalizes the object. Removal of a temporary file tied
        /// to this database therefore happens at an unpredictable time, on the finalizer thread.
        /// </summary>
        ~CNS2Database()
        {
            CNSRootManager.TryToDropTmpFile(this);
        }
        /// <summary>
        /// connection to database
        /// </summary>
        ICNSConnection m_icnsConnection = new CNS2Connection();
        /// <summary>
        /// Defaults to a new CNS2Connection. DBType and SetServType cast the stored value to
        /// CNS2Connection, so assigning another ICNSConnection implementation makes them throw
        /// InvalidCastException.
        /// </summary>
        public override ICNSConnection Connection
        {
            get
            {
                return m_icnsConnection;
            }
            set
            {
                m_icnsConnection = value;
            }
        }


        /// <summary>
        /// sessions
        /// </summary>
        ICNSRootManager m_icnsRootManager;
        /// <summary>
        /// CreateSchema, GetOrCreateSchema and CreateCollection copy this onto each node they
        /// create, and CreateNode and CompareProperties read it, so it should be assigned before
        /// nodes are created or compared.
        /// </summary>
        public override ICNSRootManager RootManager
        {
            get
            {
                return m_icnsRootManager;
            }
            set
            {
                m_icnsRootManager = value;
            }
        }

        /// <summary>
        /// Gets the collection of schemas contained in this database.
        /// </summary>
        /// <returns>Returns the collection of schemas contained in this database.</returns>
        public NodeCollection Schemas
        {
            // This and each collection property below index CollectionPack by object type, so they
            // work only after OnCreated has registered that type.
            get { return CollectionPack[SQLObject.Schema]; }
        }
        /// <summary>
        /// Loads information for all schemas in this database.
        /// </summary>
        public void LoadSchemasCollection()
        {
            // Every name returned by the connection goes through CreateSchema. The list is not
            // checked for duplicates or for schemas already present.
            string[] schemas = Connection.GetSchemasList();
            foreach (string schema in schemas)
            {
                CreateSchema(schema);
            }
        }

        /// <summary>
        /// Gets the collection of users for this database.
        /// </summary>
        public NodeCollection Users
        {
            get { return CollectionPack[SQLObject.User]; }
        }

        /// <summary>
        /// Gets the collection of groups for this database.
        /// </summary>
        public NodeCollection Groups
        {
            get { return CollectionPack[SQLObject.Group]; }
        }

        /// <summary>
        /// Gets the collection of tablespaces for this database.
        /// </summary>
        public NodeCollection Tablespaces
        {
            get { return CollectionPack[SQLObject.Tablespace]; }
        }

        /// <summary>
        /// Nodes in this collection are left out of GetNodesFullList.
        /// </summary>
        public NodeCollection DatasetsTemplates
        {
            get { return CollectionPack[SQLObject.DatasetsTemplate]; }
        }
        public NodeCollection RemoteServers
        {
            get { return CollectionPack[SQLObject.ExternalServer]; }
        }
        public NodeCollection AuditPolicies
        {
            get { return CollectionPack[SQLObject.DBAuditUsingPolicy]; }
        }
        public NodeCollection Wrappers
        {
            get { return CollectionPack[SQLObject.ExternalServerWrapper]; }
        }

        /// <summary>
        /// Gets the collection of bufferpool for this database.
        /// </summary>
        public NodeCollection Bufferpools
        {
            get { return CollectionPack[SQLObject.Bufferpool]; }
        }
        public NodeCollection UserMappings
        {
            get { return CollectionPack[SQLObject.RemoteUserMapping]; }
        }
        public NodeCollection TypeMappings
        {
            get { return CollectionPack[SQLObject.DataTypeMapping]; }
        }
        public NodeCollection FunctionMappings
        {
            get { return CollectionPack[SQLObject.FunctionMapping]; }
        }
        public NodeCollection DBPartitionGroups
        {
            get { return CollectionPack[SQLObject.DBPartitionUsingGroup]; }
        }
        public NodeCollection EventMonitors
        {
            get { return CollectionPack[SQLObject.EventMonitor]; }
        }
        public NodeCollection StorageGroups
        {
            get { return CollectionPack[SQLObject.StorageGroup]; }
        }
        public NodeCollection DatabaseSets
        {
            get { return CollectionPack[SQLObject.DatabaseSet]; }
        }
        public NodeCollection Plans
        {
            get { return CollectionPack[SQLObject.BindPlan]; }
        }
        public NodeCollection Collections
        {
            get { return CollectionPack[SQLObject.Collection]; }
        }
        public NodeCollection Roles
        {
            get { return CollectionPack[SQLObject.Role]; }
        }
        public NodeCollection TrustedContexts
        {
            get { return CollectionPack[SQLObject.TrustedContext]; }
        }

        public NodeCollection WorkActionSets
        {
            get { return CollectionPack[SQLObject.WorkActionSet]; }
        }
        public NodeCollection SecurityLabels
        {
            get { return CollectionPack[SQLObject.SecurityLabel]; }
        }
        public NodeCollection SecurityLabelComponents
        {
            get { return CollectionPack[SQLObject.SecurityLabelComponent]; }
        }
        public NodeCollection SecurityPolicies
        {
            get { return CollectionPack[SQLObject.SecurityPolicy]; }
        }
        public NodeCollection HistogramTemplates
        {
            get { return CollectionPack[SQLObject.HistogramTemplate]; }
        }
        public NodeCollection ServiceClasses
        {
            get { return CollectionPack[SQLObject.ServiceClass]; }
        }
        public NodeCollection Thresholds
        {
            get { return CollectionPack[SQLObject.Threshold]; }
        }
        public NodeCollection WorkLoads
        {
            get { return CollectionPack[SQLObject.WorkLoad]; }
        }
        public NodeCollection WorkClassSets
        {
            get { return CollectionPack[SQLObject.WorkClassSet]; }
        }

        /// <summary>
        /// Gets the schema contained in this database with the specified name.
        /// </summary>
        /// <param name="sName">the name of schema to find</param>
        /// <returns>Returns the schema contained in this database with the specified name.</returns>
        public CNS2Schema GetSchema(string sName)
        {
            // Trailing whitespace is trimmed before the id is built, so "SALES  " looks up SALES.
            // The result is cast to CNS2Schema.
            NodeId x = NodeId.Create(sName.TrimEnd(), SQLObject.Schema);
            return (CNS2Schema)ChildNodes[x];
        }

        [Obsolete]
        /// <summary>
        /// Gets the schema contained in this database with the specified name. If schema does not exist it will be created.
        /// </summary>
        /// <param name="sName">the name of schema to find</param>
        /// <returns>Returns the schema contained in this database with the specified name.</returns>
        public CNS2Schema GetOrCreateSchema(string sName)
        {
            // An empty Schemas collection triggers loading the connection's schema list first, so
            // the lookup below sees schemas that exist on the server.
            if (Schemas.Count == 0)
                LoadSchemasCollection();
            NodeId x = NodeId.Create(sName.TrimEnd(), SQLObject.Schema);
            // The schema is created only if absent. Either way the final lookup returns the node
            // stored in Schemas under the trimmed name.
            if (!Schemas.ContainsKey(x))
            {

                // The new schema goes straight into Schemas, not through the Add routing.
                CNS2Schema schema = (CNS2Schema)NewNode(typeof(CNS2Schema), sName.TrimEnd(), this);
                schema.Parent = this;
                schema.RootManager = RootManager;
                Schemas.Add(schema);
            }
            return (CNS2Schema)Schemas[NodeId.Create(sName.TrimEnd(), SQLObject.Schema)];
        }


        /// <summary>
        /// Trims trailing whitespace from the name and gives the new node this database as parent
        /// and its RootManager. It then passes the node to Add and returns it.
        /// </summary>
        public CNS2Schema CreateSchema(string sName)
        {
            CNS2Schema schema = (CNS2Schema)NewNode(typeof(CNS2Schema), sName.TrimEnd(), this);
            schema.Parent = this;
            schema.RootManager = RootManager;
            Add(schema);
            return schema;
        }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            // A target that is not a CNS2Database is ignored entirely, base properties included.
            CNS2Database d = iNodeTarget as CNS2Database;
            if (d == null)
                return;
            base.CopyTo(iNodeTarget);
            d.DBName = DBName;
            d.LocalAlias = LocalAlias;
            d.AtDBPartitionNum = AtDBPartitionNum;
            d.AutomaticStorage = AutomaticStorage;
            // The source paths are snapshotted before Clear, so copying a database onto itself
            // keeps its paths.
            List<string> tmpPaths = new List<string>(Paths);
            d.Paths.Clear();
            d.Paths.AddRange(tmpPaths);

            d.DBPath = DBPath;
            d.Codeset = Codeset;
            d.Territory = Territory;
            d.CollateUsing = CollateUsing;
            d.PageSize = PageSize;
            d.NumSegs = NumSegs;
            d.DftExtentSz = DftExtentSz;
            d.Restrictive = Restrictive;
            // Each tablespace definition is copied only when the source has one, and the target's
            // definition is created if missing. A null source leaves any existing target
            // definition as it is.
            if (CatalogTS != null)
                CatalogTS.CopyTo(d.CatalogTS ?? (d.CatalogTS = new CNS2TSDefinition()));
            if (UserTS != null)
                UserTS.CopyTo(d.UserTS ?? (d.UserTS = new CNS2TSDefinition()));
            if (TempTS != null)
                TempTS.CopyTo(d.TempTS ?? (d.TempTS = new CNS2TSDefinition()));
            // The target receives its own copy of the dictionary rather than a shared reference.
            d.m_AutoUsings = new Dictionary<string,string>(AutoUsings);
            d.Apply = Apply;
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.Database; }
        }

        public override void OnCreated()
        {
            base.OnCreated();
            // Lists the object types kept directly at database level. Add, Remove and FindNode
            // treat exactly the types registered here as database-level, so adding a type to this
            // list changes where nodes of that type are stored.
            SQLObject[] types = new SQLObject[] { SQLObject.Schema,
                SQLObject.Tablespace,
                SQLObject.DatabaseSet,
                SQLObject.User,
                SQLObject.Group,
                SQLObject.ExternalServer,
                SQLObject.ExternalServerWrapper,
                SQLObject.Bufferpool,
                SQLObject.RemoteUserMapping,
                SQLObject.DataTypeMapping,
                SQLObject.FunctionMapping,
                SQLObject.DBPartitionUsingGroup,
                SQLObject.EventMonitor,
                SQLObject.StorageGroup,
                SQLObject.BindPlan,
                SQLObject.Collection,
                SQLObject.DatasetsTemplate,
                SQLObject.SecurityLabel,
                SQLObject.SecurityLabelComponent,
                SQLObject.SecurityPolicy,
                SQLObject.HistogramTemplate,
                SQLObject.ServiceClass,
                SQLObject.Threshold,
                SQLObject.WorkLoad,
                SQLObject.WorkClassSet,
                SQLObject.WorkActionSet,
                SQLObject.Role,
                SQLObject.TrustedContext,
                SQLObject.DBAuditUsingPolicy
                                                  };
            foreach (SQLObject type in types)
            {
                // Each type gets a fresh, empty NodeCollection.
                CollectionPack.Add(type, new NodeCollection());

            }
        }

        public override DBInd DBType
        {
            // Read from the connection, which must be a CNS2Connection.
            get { return ((CNS2Connection)m_icnsConnection).DB2ServerType; }
        }

        public void SetServType(DBInd indDB)
        {
            // Only DB and ZOS are accepted. Any other indicator throws ArgumentException and
            // leaves the connection unchanged.
            if (indDB == DBInd.DB || indDB == DBInd.ZOS)
                ((CNS2Connection)m_icnsConnection).DB2ServerType = indDB;
            else
                throw new ArgumentException("Wrong db indicator: " + indDB.ToString(), "indDB");
        }

        /// <summary>
        /// clears only collections packs and grants
        /// </summary>
        public void ClearContent()
        {
            // Empties the node collections, grants and mapper. OnCreated then registers empty
            // collections again so the typed collection properties and routing work. Scalar
            // properties and tablespace definitions are kept.
            CollectionPack.Clear();
            GrantsOn.Clear();
            Mapper.Clear();
            OnCreated();
        }

        public CNS2Collection_ZOS CreateCollection(NodeId sName)
        {
            CNS2Collection_ZOS collection;

            // A collection not yet known is created as a phantom placeholder and added with
            // replacement; CreateAddNode later clears Phantom when the real node arrives. Whether
            // new or existing, the node stored under sName is returned.
            if (!Collections.ContainsKey(sName))
            {
                collection = (CNS2Collection_ZOS)NewNode(typeof(CNS2Collection_ZOS), sName.Name, this);
                collection.Parent = this;
                collection.Phantom = true;
                collection.RootManager = RootManager;
                Add(collection, true);
            }
            collection = (CNS2Collection_ZOS)Collections[sName];
            return collection;
        }
        

        /// <summary>
        /// Calls the two-argument overload without replacement, so a node that already has a parent
        /// is ignored.
        /// </summary>
        public void Add(ICNSNode iNode)
        {
            Add(iNode, false);
        }

        /// <summary>
        /// Places iNode in the tree according to its RealFullID. A node that already has a parent
        /// is left untouched unless bReplace is true.
        /// </summary>
        public void Add(ICNSNode iNode, bool bReplace)
        {
            if (iNode == null)
                throw new ArgumentNullException("iNode");
            NodeId id = iNode.RealFullID;
            // Subtypes are first folded into their shared collection type, so a primary key is
            // stored with the other constraints.
            SQLObject type = GetTypeOfCollection(id.Type);
            NodeId composedId = id.Parent;
            if (iNode.Parent != null && !bReplace)
                return;
            ICNSNode parent;

            // The database is chosen as parent when the id has no parent part or the type has its
            // own collection here. Tablespaces on z/OS are the exception and go under their parent
            // node.
            if (composedId == null || (CollectionPack.ContainsKey(type) && 
                (type != SQLObject.Tablespace || DBType != DBInd.ZOS)))
            {
                parent = this;
            }
            else
            {
                // A missing parent is built from its id, marked Phantom and added recursively,
                // which can create phantom grandparents too. If the parent exists under a
                // different NodeId instance, the node's id is rebuilt on the parent's own id.
                // Example: a table under schema S, with S absent, creates phantom S under the
                // database and then stores the table in S.
                parent = FindNode(composedId);
                if (parent == null)
                {
                    parent = CreateNode(composedId);
                    parent.Phantom = true;
                    Add(parent, false);
                }
                else if (!ReferenceEquals(parent.RealFullID, composedId))
                {
                    ((CNSNode)iNode).SetFullID(NodeId.Create(parent.RealFullID, iNode.RealFullID.Current));
                }
            }
            iNode.Parent = parent;
            NodeCollection typeCollection = parent.CollectionPack[type];
            // With bReplace, an existing entry with the same id is removed first, so the new node
            // takes its place instead of colliding.
            if (bReplace && typeCollection.ContainsKey(id))
            {
                typeCollection.Remove(id);
            }
            typeCollection.Add(iNode);
        }

        public bool Remove(ICNSNode node)
        {
            if (node == null)
                throw new ArgumentNullException("node");
            return Remove(node.RealFullID);
        }

        /// <summary>
        /// Uses the same parent routing as Add but never creates parents. Returns true after a
        /// removal, and false when the parent, its type collection or the id is absent.
        /// </summary>
        public bool Remove(NodeId nodeId)
        {
            if (nodeId == null)
                throw new ArgumentNullException("iNode");
            SQLObject type = GetTypeOfCollection(nodeId.Type);
            ICNSNode computedParent;
            
            if (nodeId.Parent == null || (CollectionPack.ContainsKey(type) &&
                  (type != SQLObject.Tablespace || DBType != DBInd.ZOS)))
            {
                computedParent = this;
            }
            else
            {
                computedParent = FindNode(nodeId.Parent);
            }
            // A parent that lacks a collection for the mapped type counts as not found.
            if (computedParent != null && computedParent.CollectionPack.ContainsKey(type))
            {
                NodeCollection typeCollection = computedParent.CollectionPack[type];
                if (typeCollection.ContainsKey(nodeId))
                {
                    typeCollection.Remove(nodeId);
                    return true;
                }
            }
            return false;
        }

        private SQLObject GetTypeOfCollection(SQLObject type)
        {
            // This range check depends on the declaration order of SQLObject. Every member from
            // DB2_Task through TemporaryTable_ZOS, both ends included, is stored in the
            // TemporaryTable collection.
            if (type >= SQLObject.DB2_Task &&
                type <= SQLObject.TemporaryTable_ZOS)
                return SQLObject.TemporaryTable;
            // Every kind of constraint is kept in its table's one constraint collection.
            if (type == SQLObject.PrimaryKey || type == SQLObject.UniqueConstraint ||
                type == SQLObject.CheckConstraint || type == SQLObject.ForeignKey)
                return SQLObject.OBJ_Constraint;
            else
                return type;
        }

        /// <summary>
        /// Returns the node for id, creating and adding it when missing. An existing phantom is
        /// promoted to a real node and returned. An existing real node is returned only when its
        /// connection parameters report NotExists; otherwise a duplicate-key ArgumentException is
        /// thrown.
        /// </summary>
        public ICNSNode CreateAddNode(NodeId id)
        {
            ICNSNode s = FindNode(id);
            if (s == null)
            {
                s = CreateNode(id);
                Add(s);
            }
            else
            {
                if (s.Phantom)
                {
                    s.Phantom = false;
                }
                else
                {
                    if (s.Connection.Parameters.NotExists)
                        return s;
                    throw new ArgumentException("An item with the same key has already been added.");
                }
            }
            return s;
        }
        
        public CNS2Node GetByType(SQLObject indType, string sName)
        {
            // Looks only in this database's own collection for indType, using an id with no parent
            // part, so nodes kept under schemas are not reached this way.
            NodeCollection col = CollectionPack[indType];
            CNS2Node res = null;
            // Null is returned when there is no collection for the type.
            if (col != null)
            {
                res = (CNS2Node)col[NodeId.Create(sName, indType, null)];
            }
            return res;
        }

        public ICNSNode FindNode(NodeId iId)
        {
            // Follows the same routing as Add. Database-level ids are looked up here, and an id of
            // type Database returns this; other ids are resolved by first finding their parent
            // recursively.
            NodeId parentNodeId = iId.Parent;
            SQLObject type = GetTypeOfCollection(iId.Type);
            if (parentNodeId == null ||
                (CollectionPack.ContainsKey(type) && (type != SQLObject.Tablespace || DBType != DBInd.ZOS)))
            {
                if (type == SQLObject.Database)
                    return this;
                NodeCollection typeCollection = CollectionPack[type];
                if (!typeCollection.ContainsKey(iId))
                    return null;
                return typeCollection[iId];
            }
            else
            {
                //Phantom parent
                ICNSNode parent = FindNode(parentNodeId);
                if (parent == null)
                    return null;
                // Table versioning is not kept in a collection but in the table's Versioning
                // property, so it is read from there; a parent that is not a table yields null.
                if (type == SQLObject.TableVersioning)
                {
                    CNS2Table table = parent as CNS2Table;
                    if (table != null)
                        return table.Versioning;
                    else return null;
                }
                // The parent's collection for the mapped type holds the node, and null is returned
                // when the id is absent.
                NodeCollection typeCollection = parent.CollectionPack[type];
                if (!typeCollection.ContainsKey(iId))
                    return null;
                return typeCollection[iId];
            }
        }

        public override string Name
        {
            // The name is taken from the last part of FullID.
            get { return FullID.Current.Name; }
        }
        /// <summary>
        /// Readonly, so the list instance is never replaced. CopyAll appends its numbers to the
        /// target's list.
        /// </summary>
        private readonly IList<short> m_PartitionsNumbers = new List<short>();
        public IList<short> PartitionsNumbers
        {
            get { return m_PartitionsNumbers; }
        }

        /// <summary>
        /// Copies properties through CopyTo, then the partition numbers, then every child
        /// collection via CopyCollectionTo into the target's collection of the same type. Schemas
        /// are skipped when bExcludeSchemas is true. The target must already have matching
        /// collections registered, as OnCreated provides.
        /// </summary>
        public void CopyAll(ICNSNode iNodeTarget, bool bExcludeSchemas)
        {
            CopyTo(iNodeTarget);
            CNS2Database d = iNodeTarget as CNS2Database;
            if (d == null)
                return;
            for (int intLoop = 0; intLoop < m_PartitionsNumbers.Count; intLoop++)
            {
                d.m_PartitionsNumbers.Add(m_PartitionsNumbers[intLoop]);
            }
            foreach (KeyValuePair<SQLObject, NodeCollection> pair in CollectionPack)
            {
                if (!(bExcludeSchemas && pair.Key == SQLObject.Schema))
                {
                    CopyCollectionTo(pair.Value, d, d.CollectionPack[pair.Key]);
                }
            }
        }

        /// <summary>
        /// A plain holder with no lazy creation, so it is null until assigned.
        /// </summary>
        IReferenceGraph referenceGraph;
        public IReferenceGraph ReferenceGraph
        {
            get { return referenceGraph; }
            set { referenceGraph = value; }
        }

        private ICNSMapper _mapper;
        public ICNSMapper Mapper
        {
            // Created on first read. Assigning null makes the next read create a fresh CNS2Mapper.
            get { return _mapper ?? (_mapper = new CNS2Mapper()); }
            set { _mapper = value; }
        }

        public ICNSNode CreateNode(NodeId id)
        {
            // The concrete node class is looked up from the root manager's database type and the
            // id's object type. The node is only constructed, not added to the tree.
            Type nType = CNS2ObjType.Type(RootManager.DBType, id.Type).SingleNodeType;
            return NodeActivator.CreateNode(nType, id);
        }

        /// <summary>
        /// this function should be used ONLY for dependency collection
        /// </summary>
        /// <returns>full list of nodess with dependencies included</returns>
        public IEnumerable<ICNSNode> GetNodesFullList()
        {
            // Flattens the tree lazily over two levels. It yields every database-level node except
            // dataset templates and, for schemas, z/OS database sets and z/OS collections, their
            // children as well.
            foreach(var coll in from c in CollectionPack.Values from c1 in c select c1)
            {
                if (coll.ItemType != SQLObject.DatasetsTemplate)
                {
                    yield return coll;

                    if (coll is CNS2Schema || coll is CNS2DatabaseSet_ZOS || coll is CNS2Collection_ZOS)
                    {
                        foreach (var node in from c in coll.CollectionPack.Values from o in c select o)
                        {
                            // Variables are left out. Each other child is followed by its table
                            // versioning node, its constraints and, unless modules are shown
                            // separately, the module's members.
                            if (node.ItemType != SQLObject.Variable)
                            {
                                yield return node;

                                if (node is CNS2Table && ((CNS2Table)node).Versioning != null)
                                    yield return ((CNS2Table)node).Versioning;
                                var constrainted = node as CNS2NodeWithConstraints;
                                if (constrainted != null)
                                {
                                    foreach (var c in constrainted.Constraints)
                                    {
                                        yield return c;
                                    }
                                }
                                var module = node as CNS2Module;
                                if (module != null && !RootManager.PLSettings.GetBoolean(PlOptionIdx.SCHEMA_ShowPartitionedModulesSeparately))
                                {
                                    foreach (var c in from c in module.CollectionPack.Values from o in c select o)
                                    {
                                        yield return c;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns null for a target that is not a database. On top of the base property
        /// differences, Paths is compared as a string list and partition numbers with the
        /// unordered-collection comparer, and each result is merged into one tree.
        /// </summary>
        public override DifferenceTree GetDifferences(ICNSNode pTarget)
        {
            var otherdb = pTarget as CNS2Database;
            if (otherdb == null)
                return null;
            var result = base.GetDifferences(pTarget);
            var dif = CollectionComparer.CreateTreeFromStringLists(Paths, otherdb.Paths, Global.GetString("Paths"));
            result.MergeTrees(dif);
            dif = CollectionComparer.CreateTreeForUnOrderedCollections(PartitionsNumbers, otherdb.PartitionsNumbers, Global.GetString("Partition numbers"));
            result.MergeTrees(dif);
           
            // HasChanges decides the result, so a difference tree without changes is never
            // returned.
            return (result.HasChanges) ? result : null;
        }
    }
}
