/*
 * Holds the editable settings of a DB2 for z/OS table and exposes them to a property grid and to
 * XML serialization. The database and tablespace pickers are built as Trl lookups from the
 * connection's type Trl. The tablespace list query depends on the partitioning flags.
 * PropertyFilter decides which properties are visible from the server version and from the
 * accelerator, partitioning and archiving flags, and ForceReadOnly decides which are locked.
 * Choosing a database clears the tablespace when the name changes, and choosing a tablespace
 * reloads its implicit flag and encoding scheme, so dependent values stay consistent.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using componentModel = System.ComponentModel;
using System.ComponentModel;
using System.Data;
using System.Drawing.Design;
using System.Linq;
using System.Reflection;
using System.Xml.Serialization;
using Quest.Toad;
using Quest.Toad.DB2.Doe.Base;
using Quest.Toad.DB2.Trl;
using Quest.Toad.DB2.Trl.BufferPool;
using Quest.Toad.DB2.Trl.Table;
using Quest.Toad.DB2.Trl.Tablespace;
using Quest.Toad.Db;
using Quest.Toad.Exceptions;
using Quest.Toad.Exceptions.Menu;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Doe.TableZOS
{
    /// <summary>
    /// Serialized under the element name "Table". Properties marked XmlIgnore, including every
    /// Trl-valued picker, are left out, while plain strings such as Database, Creator and Label are
    /// written.
    /// </summary>
    [XmlRoot(ElementName = "Table")]
    public sealed class TablePropertiesZOS : BaseTableProperties_ZOS
    {
        #region Data

        /// <summary>
        /// Column definitions are kept here but never read or changed by this class; the Columns
        /// property hands out the same list instance.
        /// </summary>
        private List<ZosTableColumnProperties> columns = new List<ZosTableColumnProperties>();
        private readonly ArrayList constraints = new ArrayList();
        private ArrayList partitions = new ArrayList();
        private string creator;
        private string strLabel;
        private string strDatabase;
        private string strTablespace;
        private string strAccelerator;
        private bool isAcceleratorOnly;
        private string strValidationRoutine;
        private string strEditRoutine;
        private short objectID;
        private bool isVolatile;
        private bool isPartitioned;
        private bool isPartitionedBySize;
        /// <summary>
        /// Cleared whenever a different tablespace Trl is assigned. While set, ForceReadOnly takes
        /// a separate branch for the IsPartitioned property.
        /// </summary>
        private bool isIxControlledPartition;
        private bool isArchivationEnabled;
        private bool volatileCard;
        /// <summary>
        /// Set only through the two-argument and three-argument constructors; when true,
        /// ForceReadOnly locks OBID.
        /// </summary>
        private bool IsAlter;

        private AuditingEnum auditEnum;
        private PageNumEnum pageNum;
        private DataCaptureEnum dcEnum;

        private ITrl trlDatabase;
        private ITrl trlTablespace;
        private ITrl trlArchiveCreator;
        private ITrl trlArchivationTable;
        private SqlTrl TSListTrl;
        private SqlTrl TSListUniversalTrl;
        private SqlTrl TSListPartitionedTrl;
        private SqlTrl archiveCreatorListTrl;
        private TableListTrl archiveListTablesTrl;

        /// <summary>
        /// These static Sql definitions are shared by every instance in the process and built
        /// lazily on first need. A change to one of them, as SetTablespaceListWithImplicit makes,
        /// is seen by all SqlTrl objects that already point at it.
        /// </summary>
        private static Sql TSListSql;
        private static Sql TSListUniversalSql;
        private static Sql TSListUniversalWithImplicitSql;
        private static Sql TSListPartitionedSql;
        private Boolean restrictDrop;
        /// <summary>
        /// Starts true so that the storage options (Logged, Compress, TrackMod, MemberCluster,
        /// BufferPool) can be shown on version 10 and later before any tablespace has been picked.
        /// Refreshed from the table editor each time a tablespace Trl is assigned.
        /// </summary>
        private bool _tablespaceIsImplicit = true;

        private string m_databaseType;
        private string m_databaseVersion;
        private string m_toadVersion;
        private TableEditorZOS _table;
        /// <summary>
        /// Lower-case alias over the base Connection property, so both spellings read and write the
        /// same value.
        /// </summary>
        private IConnection connection { get { return Connection; } set { Connection = value; } }
        /// <summary>
        /// The leading spaces and tabs are part of each category key, so a literal elsewhere, such
        /// as the one on Label, must match CategoryGeneral character for character to land in the
        /// same group.
        /// </summary>
        private const String DataOrganizationCategory = " Data Organization";
        private const string CategoryArchivation = " Archiving";
        private const string CategoryGeneral = " \t\tGeneral";

        #endregion

        /// <summary>
        /// Leaves the connection unset and Periods null, and builds none of the static Sql
        /// definitions. Any member that reads Connection needs a connection before it is used.
        /// </summary>
        public TablePropertiesZOS()
        {
        }

        /// <summary>
        /// Sets the connection, marks the table unpartitioned and creates an empty Periods list.
        /// The universal and partitioned tablespace queries are created here only if no earlier
        /// instance has created them.
        /// </summary>
        public TablePropertiesZOS(IConnection connection)
        {
            this.connection = connection;
            IsPartitioned = false;
            Periods = new BindingList<TablePeriodProperties>();
            if (TSListUniversalSql == null)
            {
                TSListUniversalSql = new Sql(
                    typeof (SqlTrl),
                    "ListUniversalTablespaces",
                    "ListUniversalTablespaces",
                    "SELECT SYSIBM.RTRIM(NAME) AS NAME " +
                    " FROM sysibm.systablespace where DBNAME = ? and IMPLICIT = 'N' AND (STATUS = 'T' AND TYPE IN ('G', 'R'))" +
                    "ORDER BY NAME FOR FETCH ONLY WITH UR",
                    "DB2ZOS", "9.1");
            }
            if (TSListPartitionedSql == null)
            {
                TSListPartitionedSql = new Sql(
                    typeof (SqlTrl),
                    "ListPartitionedTablespaces",
                    "ListPartitionedTablespaces",
                    "SELECT SYSIBM.RTRIM(NAME) AS NAME " +
                    "FROM SYSIBM.SYSTABLESPACE WHERE DBNAME = ? AND IMPLICIT = 'N' " +
                    "AND STATUS = 'T' and TYPE NOT IN ('O','G') and (Partitions > 0) ORDER BY NAME FOR FETCH ONLY WITH UR",
                    "DB2ZOS", "8.1");
            }
        }

        /// <summary>
        /// Chains to the connection constructor, then records whether the table is being altered
        /// rather than created.
        /// </summary>
        public TablePropertiesZOS(IConnection connection, bool IsAlter) : this(connection)
        {
            this.IsAlter = IsAlter;
        }

        /// <summary>
        /// The table editor kept here is asked whether the chosen tablespace is implicit whenever
        /// TrlTablespace gets a non-null value.
        /// </summary>
        public TablePropertiesZOS(IConnection connection, bool IsAlter, TableEditorZOS table) : this(connection, IsAlter)
        {
            _table = table;
        }

        [Browsable(false)]
        public string DatabaseType
        {
            get
            {
                // Reads the type from the live connection. The value passed to the setter is
                // stored in a field that this getter does not consult, so it never changes the
                // result.
                if (Connection != null)
                {
                    return Connection.Type;
                }
                return string.Empty;
            }
            set { m_databaseType = value; }
        }

        [Browsable(false)]
        public string DatabaseVersion
        {
            get
            {
                if (Connection != null)
                    return Connection.Version.Version;
                return string.Empty;
            }
            set { m_databaseVersion = value; }
        }

        [Browsable(false)]
        public string ToadVersion
        {
            // Always the version of the executing assembly; assigning this property has no effect
            // on what it returns.
            get { return (Assembly.GetExecutingAssembly().GetName().Version.ToString()); }
            set { m_toadVersion = value; }
        }


        [Browsable(false)]
        public string Creator
        {
            get { return creator; }
            set { creator = value; }
        }

        [Browsable(false)]
        public string Database
        {
            get { return strDatabase; }
            set { strDatabase = value; }
        }

        /// <summary>
        /// Builds a database Trl from a bare name by taking the connection's type location,
        /// appending "DATABASE/QUEST_SCHEMA_PLACE_HOLDER" and putting the name in the parser's
        /// DatabaseObject slot. A null or empty name leaves the current selection untouched.
        /// </summary>
        public void SetDatabaseTrl(string dbName)
        {
            if (!string.IsNullOrEmpty(dbName))
            {
                ITrl a = Connection.TypeTrl;
                string location = a.Location + "DATABASE/QUEST_SCHEMA_PLACE_HOLDER";
                TrlParser parser = new TrlParser(location);
                parser.DatabaseObject = dbName;
                DatabaseTrl trl = new DatabaseTrl(parser.Trl, Connection);
                // Goes through the TrlDatabase setter. A fresh object always differs by reference,
                // so the name stored for the database is updated, and the tablespace is cleared
                // only if that name changed.
                TrlDatabase = trl;
            }
        }

        /// <summary>
        /// Assigning the same instance again does nothing. Assigning null empties the database name
        /// and clears the tablespace. A different instance with the same name keeps the tablespace;
        /// for example, going from DB1 to a new Trl named DB1 keeps it, while going to DB2 resets
        /// TrlTablespace to null.
        /// </summary>
        [GlobalizedCategory(" \tStorage")]
        [GlobalizedName("Database")]
        [PropertyOrder(10)]
        [PropertyChange(true)]
        [TrlEditor("DatabaseList")]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [XmlIgnore]
        public ITrl TrlDatabase
        {
            get { return trlDatabase; }
            set
            {
                if (!ReferenceEquals(value, trlDatabase))
                {
                    bool databaseChanged = true;
                    if (value == null)
                    {
                        strDatabase = string.Empty;
                    }
                    else
                    {
                        databaseChanged = strDatabase != value.Name;
                        strDatabase = value.Name;
                    }
                    trlDatabase = value;
                    if (databaseChanged)
                    {
                        TrlTablespace = null;
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new database list Trl on every read; nothing is cached. The TrlEditor attribute
        /// on TrlDatabase names this property as its source.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public ITrl DatabaseList
        {
            get
            {
                ITrl a = connection.TypeTrl;
                string location = a.Location + "DATABASE/QUEST_SCHEMA_PLACE_HOLDER";
                TableDatabaseTrl trl = new TableDatabaseTrl(location, connection);
                return trl;
            }
        }

        [Browsable(false)]
        public string Tablespace
        {
            get { return strTablespace; }
            set
            {
                // Raises OnPropertiesUpdated after each assignment. The assignment made from the
                // TrlTablespace setter therefore notifies listeners, while the null branch there
                // writes the field directly and does not.
                strTablespace = value;
                OnPropertiesUpdated(this, null);
            }
        }

        [GlobalizedName("Accelerator name"), GlobalizedCategory(" \tAccelerator"), PropertyOrder(101)]
        public string Accelerator
        {
            get { return strAccelerator; }
            set
            {
                strAccelerator = value;
                OnPropertiesUpdated(this, null);
            }
        }

        /// <summary>
        /// Turning this on hides the storage, partitioning and data-capture properties in
        /// PropertyFilter and reveals Accelerator, so the setter raises OnPropertiesUpdated after
        /// storing the value.
        /// </summary>
        [GlobalizedName("Accelerator only"), GlobalizedCategory(" \tAccelerator"), PropertyOrder(100)]
        public bool IsAcceleratorOnly
        {
            get { return isAcceleratorOnly; }
            set
            {
                isAcceleratorOnly = value;
                OnPropertiesUpdated(this, null);
            }
        }

        /// <summary>
        /// Mirrors SetDatabaseTrl for tablespaces, using "TABLESPACE/QUEST_SCHEMA_PLACE_HOLDER" as
        /// the template. It goes through TrlTablespace, so the same editor and encoding lookups
        /// run.
        /// </summary>
        public void SetTablespaceTrl(string tablespaceName)
        {
            if (!string.IsNullOrEmpty(tablespaceName))
            {
                ITrl a = Connection.TypeTrl;
                string location = a.Location + "TABLESPACE/QUEST_SCHEMA_PLACE_HOLDER";
                TrlParser parser = new TrlParser(location);
                parser.DatabaseObject = tablespaceName;
                TablespaceTrl trl = new TablespaceTrl(parser.Trl, Connection);
                TrlTablespace = trl;
            }
        }

        /// <summary>
        /// Assigning the same instance does nothing. Assigning null only empties the tablespace
        /// name. Any new value resets IsIxControlledPartition.
        /// </summary>
        [TrlEditor("TablespaceList")]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [PropertyChange(true)]
        [GlobalizedName("Tablespace")]
        [GlobalizedCategory(" \tStorage")]
        [PropertyOrder(20)]
        [XmlIgnore]
        public ITrl TrlTablespace
        {
            get { return trlTablespace; }
            set
            {
                if (!ReferenceEquals(value, trlTablespace))
                {
                    if (value == null)
                    {
                        strTablespace = string.Empty;
                    }
                    else
                    {
                        // The name must be stored before the next two calls, because both the
                        // editor's implicit check and GetTablespaceEncodingScheme read the current
                        // Tablespace and Database.
                        Tablespace = value.Name;
                        _tablespaceIsImplicit = _table.TablespaceIsImplicit();
                        // The encoding scheme of the chosen tablespace becomes the table's CCSID.
                        // ForceReadOnly then locks EncodingScheme while a tablespace name is set.
                        CCSID = GetTablespaceEncodingScheme();
                    }
                    trlTablespace = value;
                    IsIxControlledPartition = false;//next partition should not be automatically created (VMCON-438)
                }
            }
        }

        /// <summary>
        /// Rebuilds the shared universal-with-implicit query so that the given database and
        /// tablespace pair is listed alongside the explicit tablespaces of the queried database.
        /// The query only takes effect if this runs before TablespaceList first creates its
        /// universal list Trl. After that, the Trl keeps whichever Sql object it was given, though
        /// clearing and re-adding versions still changes that object for every holder.
        /// </summary>
        public void SetTablespaceListWithImplicit(string db, string tablespace)
        {
            // Single quotes are doubled so the names can sit inside SQL string literals; for
            // example, a database named A'B becomes 'A''B'. A null name becomes an empty literal.
            string dbLiteral = (db ?? string.Empty).Replace("'", "''");
            string tablespaceLiteral = (tablespace ?? string.Empty).Replace("'", "''");
            if (TSListUniversalWithImplicitSql == null)
            {
                TSListUniversalWithImplicitSql = new Sql(typeof (SqlTrl), "TSListUniversalWithImplicitSql",
                                                         "TSListUniversalWithImplicitSql");
            }
            else
            {
                // Clearing the old versions before adding keeps exactly one DB2ZOS 9.1 text per
                // call, replacing whatever an earlier call on any instance had stored.
                TSListUniversalWithImplicitSql.Versions.Clear();
            }
            // The OR branch matches the given tablespace by name only when the given database
            // equals the @par1 parameter, so other databases get just the explicit list.
            TSListUniversalWithImplicitSql.Add(
                "SELECT SYSIBM.RTRIM(NAME) AS NAME " + " FROM sysibm.systablespace where DBNAME = @par1 and IMPLICIT = 'N' AND (STATUS = 'T' AND TYPE IN ('G', 'R')) OR (DBNAME = '" + dbLiteral + "' AND NAME = '" + tablespaceLiteral + "' AND '" + dbLiteral + "' = @par1) ORDER BY NAME FOR FETCH ONLY WITH UR"
                , "DB2ZOS", "9.1");
        }

        /// <summary>
        /// Supplies the drop-down values for string properties in the grid. Because the values are
        /// exclusive, the user can pick only a listed value and cannot type free text.
        /// </summary>
        private class StringListConverter : StringConverter
        {
            public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
            { 
                return true;
            }

            public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
            {
                return true;
            }

            public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
            {
                TablePropertiesZOS tableProps = (TablePropertiesZOS)context.Instance;
                string propName = context.PropertyDescriptor.Name;
                // Only BufferPool gets a list; any other property using this converter gets null
                // and no standard values.
                if (propName == "BufferPool") return GetBufferpools(tableProps);
                return null;
            }

            private StandardValuesCollection GetBufferpools(TablePropertiesZOS tableProps)
            {
                IConnection conn = tableProps.Connection;
                BufferPoolListTrl bpList = new BufferPoolListTrl(conn.TypeTrl.Location + "BUFFERPOOL", conn);
                // Queries the buffer pools under the connection's BUFFERPOOL location and returns
                // their names. When none come back, the collection is built from null.
                if (bpList.GetTrlCount() > 0)
                {
                    return new StandardValuesCollection(bpList.GetTrls().Select(bpTrl => bpTrl.Name).ToList());
                }
                else
                {
                    return new StandardValuesCollection(null);
                }
            }
        }

        /// <summary>
        /// The storage options below are excluded from XML. PropertyFilter shows them only on
        /// version 10 or later, when no tablespace is chosen or the chosen one is implicit, and the
        /// table is not accelerator-only.
        /// </summary>
        [GlobalizedName("Logged")]
        [GlobalizedCategory(" \tStorage")]
        [PropertyOrder(30)]
        [XmlIgnore]
        public bool Logged { get; set; }

        [GlobalizedName("Compress")]
        [GlobalizedCategory(" \tStorage")]
        [PropertyOrder(40)]
        [XmlIgnore]
        public bool Compress { get; set; }

        [GlobalizedName("Track Modified Pages")]
        [GlobalizedCategory(" \tStorage")]
        [PropertyOrder(50)]
        [XmlIgnore]
        public bool TrackMod { get; set; }

        [GlobalizedName("Member Cluster")]
        [GlobalizedCategory(" \tStorage")]
        [PropertyOrder(60)]
        [XmlIgnore]
        public bool MemberCluster { get; set; }

        /// <summary>
        /// Values come from StringListConverter, which lists the buffer pool names of the current
        /// connection.
        /// </summary>
        [GlobalizedName("Bufferpool")]
        [GlobalizedCategory(" \tStorage")]
        [PropertyOrder(70)]
        [TypeConverter(typeof(StringListConverter))]
        [XmlIgnore]
        public string BufferPool { get; set; }

        [GlobalizedName("Temporal")]
        [GlobalizedCategory(DataOrganizationCategory)]
        [PropertyOrder(40)]
        public bool IsTemporal { get; set; }

        [GlobalizedName("Hash organized")]
        [GlobalizedCategory(DataOrganizationCategory)]
        [PropertyOrder(50)]
        public bool IsHashOrganized { get; set; }

        /// <summary>
        /// Chooses one of three cached tablespace lists from the partitioning flags: universal when
        /// both partitioned and partitioned by size, partitioned when only partitioned, otherwise
        /// the general list. Each cached Trl is reused, with its database parameter replaced and
        /// its cache invalidated on later reads, so switching databases re-queries without building
        /// a new Trl.
        /// </summary>
        [Browsable(false)]
        [XmlIgnore]
        public SqlTrl TablespaceList
        {
            get
            {
                ITrl a = connection.TypeTrl;
                string location = a.Location + "TABLES/TABLESPACES";
                // The database name is encoded into the path; for example, database DB1 gives the
                // type location plus "TABLES/TABLESPACES/" and the encoded DB1.
                location = location + "/" + TrlParser.Encode(strDatabase);
                if (isPartitioned && isPartitionedBySize)
                {
                    if (TSListUniversalTrl == null)
                    {
                        TSListUniversalTrl = new SqlTrl(location, connection);
                        TSListUniversalTrl.Parameters = new object[] { strDatabase };
                        // Only when the new Trl did not already come with an Sql does it take the
                        // implicit-aware query, if SetTablespaceListWithImplicit has run, or
                        // otherwise the constructor's universal query.
                        if (TSListUniversalTrl.Sql == null)
                        {
                            if (TSListUniversalWithImplicitSql != null)
                            {
                                TSListUniversalTrl.Sql = TSListUniversalWithImplicitSql;
                            }
                            else
                            {
                                TSListUniversalTrl.Sql = TSListUniversalSql;
                            }
                        }
                        TSListUniversalTrl.Description = Global.GetString("Tablespaces {0}", strDatabase);
                    }
                    else
                    {
                        ((object[])TSListUniversalTrl.Parameters)[0] = strDatabase;
                        // The parameter array is changed in place, so every holder of this Trl
                        // sees the new database name.
                        TSListUniversalTrl.InvalidateCache();
                    }
                    return TSListUniversalTrl;
                }
                if (isPartitioned)
                {
                    if (TSListPartitionedTrl == null)
                    {
                        TSListPartitionedTrl = new SqlTrl(location, connection);
                        TSListPartitionedTrl.Parameters = new object[] { strDatabase };
                        if (TSListPartitionedTrl.Sql == null)
                        {
                            TSListPartitionedTrl.Sql = TSListPartitionedSql;
                        }
                        TSListPartitionedTrl.Description = Global.GetString("Tablespaces {0}", strDatabase);
                    }
                    else
                    {
                        ((object[])TSListPartitionedTrl.Parameters)[0] = strDatabase;
                        TSListPartitionedTrl.InvalidateCache();
                    }
                    return TSListPartitionedTrl;
                }
                // The general list comes from the static GetTSListTrl, which the TrlTablespace
                // picker also reaches through this property when the table is not partitioned.
                if (TSListTrl == null)
                {
                    TSListTrl = GetTSListTrl(location, strDatabase, connection);
                }
                else
                {
                    ((object[])TSListTrl.Parameters)[0] = strDatabase;
                    TSListTrl.InvalidateCache();
                }
                return TSListTrl;
            }
        }

        [Browsable(false)]
        public short TSParts { get; set; }


        [GlobalizedCategory(CategoryGeneral)]
        [GlobalizedName("Auditing")]
        [PropertyOrder(10)]
        public AuditingEnum AuditEnum
        {
            get { return auditEnum; }
            set { auditEnum = value; }
        }

        [GlobalizedCategory(CategoryGeneral)]
        [GlobalizedName("PageNum")]
        [PropertyOrder(12)]
        public PageNumEnum PageNum
        {
            get { return pageNum; }
            set { pageNum = value; }
        }

        [GlobalizedCategory(CategoryGeneral)]
        [GlobalizedName("Data Capture")]
        [PropertyOrder(20)]
        public DataCaptureEnum DataEnum
        {
            get { return dcEnum; }
            set { dcEnum = value; }
        }

        [GlobalizedCategory(CategoryGeneral)]
        [GlobalizedName("Restrict Drop")]
        [PropertyOrder(40)]
        public Boolean RestrictDrop
        {
            get { return restrictDrop; }
            set { restrictDrop = value; }
        }

        [GlobalizedCategory(CategoryGeneral)]
        [GlobalizedName("Volatile")]
        [PropertyChange(true)]
        [PropertyOrder(50)]
        public bool IsVolatile
        {
            get { return isVolatile; }
            set { isVolatile = value; }
        }

        [GlobalizedCategory(CategoryGeneral)]
        [GlobalizedName("Cardinality")]
        [PropertyOrder(60)]
        public bool Cardinality
        {
            get { return volatileCard; }
            set { volatileCard = value; }
        }

        [GlobalizedCategory(CategoryGeneral)]
        [GlobalizedName("Append")]
        [PropertyChange(true)]
        [PropertyOrder(65)]
        public bool Append { get; set; }

        [GlobalizedCategory(CategoryGeneral)]
        [GlobalizedName("OBID")]
        [PropertyOrder(70)]
        public short OBID
        {
            get { return objectID; }
            set { objectID = value; }
        }

        [GlobalizedCategory(CategoryGeneral)]
        [GlobalizedName("Partitioned")]
        [PropertyChange(true)]
        [PropertyOrder(80)]
        public bool IsPartitioned
        {
            get { return isPartitioned; }
            set
            {
                // Turning partitioning off also clears partition-by-size, so the universal
                // tablespace branch in TablespaceList cannot be reached with IsPartitioned false.
                // Turning it back on does not restore the by-size flag.
                isPartitioned = value;
                if (!isPartitioned)
                {
                    isPartitionedBySize = false;
                }
            }
        }

        [GlobalizedCategory(CategoryGeneral)]
        [GlobalizedName("Partition By Size")]
        [PropertyChange(true)]
        [PropertyOrder(90)]
        public bool IsPartitionedBySize
        {
            get { return isPartitionedBySize; }
            set { isPartitionedBySize = value; }
        }

        [GlobalizedCategory(CategoryGeneral)]
        [GlobalizedName("Tablespace Partition Growth Size")]
        [PropertyChange(true)]
        [PropertyOrder(100)]
        public int TsPartitionGrowthSize { get; set; }

        [GlobalizedCategory(" Row Manipulation Routines")]
        [GlobalizedName("Validation")]
        public string ValidationRoutine
        {
            get { return strValidationRoutine; }
            set { strValidationRoutine = value; }
        }

        [GlobalizedCategory(" Row Manipulation Routines")]
        [GlobalizedName("Edit")]
        public string EditRoutine
        {
            get { return strEditRoutine; }
            set { strEditRoutine = value; }
        }

        [GlobalizedCategory(" \t\tGeneral")]
        [GlobalizedName("Label")]
        [PropertyOrder(12)]
        public string Label
        {
            get { return strLabel; }
            set { strLabel = value; }
        }


        [Browsable(false)]
        [XmlIgnore]
        public List<ZosTableColumnProperties> Columns
        {
            get { return columns; }
            set { columns = value; }
        }


        [Browsable(false)]
        [XmlIgnore]
        public ArrayList Partitions
        {
            get { return partitions; }
            set { partitions = value; }
        }

        /// <summary>
        /// Passes "Values" to the name-based PropertyFilter. No case in that switch matches
        /// "Values", so this reaches the default and returns true.
        /// </summary>
        [Browsable(false)]
        public bool NeedValues
        {
            get { return PropertyFilter("Values"); }
        }

        [Browsable(false)]
        [XmlIgnore]
        public bool IsIxControlledPartition
        {
            get { return isIxControlledPartition; }
            set { isIxControlledPartition = value; }
        }

        [Browsable(false)]
        [XmlIgnore]
        public ITrl SchemaContext
        {
            get
            {
                return connection.SchemaTrl;
            }
        }

        [Browsable(false)]
        [XmlIgnore]
        internal BindingList<TablePeriodProperties> Periods { get; private set; }

        /// <summary>
        /// Every assignment, even of the same value, clears the chosen archive schema, the archive
        /// table and the cached archive table list, so a stale archive target never survives a
        /// toggle.
        /// </summary>
        [GlobalizedName("Enable Archiving")]
        [GlobalizedCategory(CategoryArchivation)]
        [PropertyChange(true)]
        [PropertyOrder(110)]
        public bool IsArchivationEnabled
        {
            get { return isArchivationEnabled; }
            set
            {
                isArchivationEnabled = value;
                trlArchiveCreator = null;
                trlArchivationTable = null;
                archiveListTablesTrl = null;
            }
        }

        [TrlEditor("ArchiveCreatorList")]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(CategoryArchivation)]
        [GlobalizedName("Archive Table Schema")]
        [PropertyChange(true)]
        [PropertyOrder(111)]
        [XmlIgnore]
        public ITrl TrlArchiveCreator
        {
            get { return trlArchiveCreator; }
            // A new schema invalidates the chosen archive table and the cached table list, so the
            // next TablesList read rebuilds the list for the new schema.
            set
            {
                trlArchiveCreator = value;
                trlArchivationTable = null;
                archiveListTablesTrl = null;
            }
        }

        [TrlEditor("TablesList")]
        [Required(typeof(TrlEditor))]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedCategory(CategoryArchivation)]
        [GlobalizedName("Archive Table Name")]
        [PropertyChange(true)]
        [PropertyOrder(112)]
        [XmlIgnore]
        public ITrl TrlArchivationTable
        {
            get { return trlArchivationTable; }
            set { trlArchivationTable = value; }
        }

        [Browsable(false)]
        public SqlTrl ArchiveCreatorList
        {
            get
            {
                if (archiveCreatorListTrl == null)
                {
                    // The cast requires the connection's schema Trl to be a SchemaListTrl; it is
                    // cached after the first read.
                    archiveCreatorListTrl = (SchemaListTrl)connection.SchemaTrl;
                }
                return archiveCreatorListTrl;
            }
        }

        [Browsable(false)]
        public TableListTrl TablesList
        {
            get
            {
                // Built lazily from the chosen archive schema name under the connection's TABLE
                // location. It stays null while no schema is chosen, and PropertyFilter keeps the
                // archive table picker hidden in that state.
                if (archiveListTablesTrl == null && TrlArchiveCreator != null)
                {
                    ITrl a = connection.TypeTrl;
                    string location = a.Location + "TABLE";
                    location = location + "/" + TrlParser.Encode(TrlArchiveCreator.Name);
                    TrlParser parser = new TrlParser(location);
                    archiveListTablesTrl = new TableListTrl(location, parser, connection);
                    archiveListTablesTrl.InvalidateCache();
                }
                return archiveListTablesTrl;
            }
        }

        protected override bool PropertyFilter(componentModel.PropertyDescriptor oProp)
        {
            return PropertyFilter(oProp.Name);
        }

        /// <summary>
        /// Returns whether the named property is shown in the grid. Any name without a case, or a
        /// null name, is shown.
        /// </summary>
        private bool PropertyFilter(string name)
        {
            if (name != null) switch (name)
                {
                    case "TrlDatabase":
                    case "TrlTablespace":
                    case "IsVolatile":
                    case "DataEnum":
                    case "IsPartitioned":
                        // These are hidden only for accelerator-only tables, while Cardinality is
                        // always hidden.
                        return !IsAcceleratorOnly;                    
                    case "Cardinality":
                        return false;
                    case "IsPartitionedBySize":
                        // Partition by size appears only after version 8 on a partitioned,
                        // non-accelerator table, and the growth size appears only when partition
                        // by size is on. For example, on version 9 with IsPartitioned true,
                        // IsPartitionedBySize is shown and TsPartitionGrowthSize stays hidden
                        // until that flag is set.
                        if (Connection.Version.Major > 8 &&
                            isPartitioned && !IsAcceleratorOnly) return true;
                        return false;
                    case "TsPartitionGrowthSize":
                        if (Connection.Version.Major > 8 &&
                            isPartitionedBySize && !IsAcceleratorOnly) return true;
                        return false;
                    case "Append":
                        return (Connection.Version.Major >= 9) && !IsAcceleratorOnly;
                    case "IsTemporal":
                    case "IsHashOrganized":
                        return (Connection.Version >= Quest.Toad.DB2.Constants.Versions.V10) && !IsAcceleratorOnly;
                    case "Logged":
                    case "Compress":
                    case "TrackMod":
                    case "MemberCluster":
                    case "BufferPool":
                        if (Connection.Version.Major >= 10)
                        {
                            // A named, non-implicit tablespace hides these because its own
                            // settings apply. A fresh editor starts with an empty name and the
                            // implicit flag true, so they show.
                            if (String.IsNullOrEmpty(Tablespace) || _tablespaceIsImplicit) return !IsAcceleratorOnly;
                        }
                        return false;
                    case "IsArchivationEnabled":
                        return Connection.Version.Major >= 11;
                    case "TrlArchiveCreator":
                        return Connection.Version.Major >= 11 && isArchivationEnabled;
                    case "TrlArchivationTable":
                        // Archiving needs version 11 or later. The schema picker also needs
                        // archiving enabled, and the table picker additionally needs a chosen
                        // schema, so the three appear one after another as each is filled.
                        return Connection.Version.Major >= 11 && isArchivationEnabled && trlArchiveCreator != null;
                    case "PageNum":
                        // PageNum shows only above V11 for a table that is partitioned but not
                        // partitioned by size. The two accelerator properties also need a version
                        // above V11, and the accelerator name appears only once accelerator-only
                        // is on.
                        return Connection.Version > Quest.Toad.DB2.Constants.Versions.V11 &&  IsPartitioned && !IsPartitionedBySize;
                    case "Accelerator":
                        return Connection.Version > Quest.Toad.DB2.Constants.Versions.V11 && IsAcceleratorOnly;
                    case "IsAcceleratorOnly":
                        return Connection.Version > Quest.Toad.DB2.Constants.Versions.V11;
                }
            return true;
        }

        /// <summary>
        /// Returns true to lock a property that PropertyFilter has left visible; names not handled
        /// here stay editable.
        /// </summary>
        protected override bool ForceReadOnly(componentModel.PropertyDescriptor property)
        {
            if (property.Name == "IsPartitioned")
            {
                if (isPartitioned)
                {
                    return !isPartitioned;
                }
                if (isIxControlledPartition)
                {
                    return isPartitioned;
                }
            }
            if (property.Name == "TsPartitionGrowthSize")
            {
                // Locked only when both Database and Tablespace equal the empty string; a null
                // value does not count as empty here.
                return (Database == String.Empty && Tablespace == String.Empty) ? true : false;
            }
            if (property.Name == "EncodingScheme")
            {
                // The encoding is taken from the chosen tablespace in the TrlTablespace setter, so
                // it cannot be edited while a tablespace name is set.
                return !String.IsNullOrEmpty(Tablespace);
            }
            if (property.Name == "OBID" && IsAlter)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the ENCODING_SCHEME column of the first row of the tablespace's PROPERTIES lookup,
        /// addressed by the current Database as schema and Tablespace as object. No rows, or a
        /// value other than EBCDIC, ASCII or UNICODE, gives EncodingEnum.None.
        /// </summary>
        private EncodingEnum GetTablespaceEncodingScheme()
        {
            TrlParser parser = new TrlParser(Connection.TypeTrl);
            parser.Type = "TABLESPACE";
            parser.Schema = Database;
            parser.DatabaseObject = Tablespace;
            parser.Extra = new string[1]
                           {
                               "PROPERTIES"
                           };
            TablespacePropertySQLTrl EncodingSchemeTrl =
                new TablespacePropertySQLTrl(parser.Trl, Connection);
            if (EncodingSchemeTrl.FastTable.Rows.Count > 0)
            {
                string encodingScheme =
                    (EncodingSchemeTrl.FastTable.Rows[0]["ENCODING_SCHEME"]).ToString();
                switch (encodingScheme)
                {
                    case "EBCDIC":
                        return EncodingEnum.Ebcdic;
                    case "ASCII":
                        return EncodingEnum.Ascii;
                    case "UNICODE":
                        return EncodingEnum.Unicode;
                    default:
                        return EncodingEnum.None;
                }
            }
            return EncodingEnum.None;
        }

        /// <summary>
        /// Builds a new SqlTrl on each call, with the database as its single parameter. All such
        /// Trls share one static query, created on first use, that lists explicit tablespaces of
        /// that database filtered by the TYPE and STATUS columns.
        /// </summary>
        public static SqlTrl GetTSListTrl(string path, string database, IConnection connection)
        {
            SqlTrl trl = new SqlTrl(path, connection);
            trl.Parameters = new object[1] { database };
            if (TSListSql == null)
            {
                TSListSql = new Sql
                (
                    typeof(SqlTrl),
                    "ListTablespaces",
                    "ListTablespaces",
                    "SELECT SYSIBM.RTRIM(NAME) AS NAME " +
                    " FROM SYSIBM.SYSTABLESPACE WHERE DBNAME = ? AND IMPLICIT = 'N' " +
                    "AND TYPE <> 'O' AND(STATUS = 'T' OR (STATUS = 'A' AND PARTITIONS = 0)) ORDER BY NAME FOR FETCH ONLY WITH UR",
                    "DB2ZOS", "8.1"
                );
            }
            // The Sql is assigned without a null check on the Trl, so this shared query replaces
            // anything the SqlTrl constructor may have set.
            trl.Sql = TSListSql;
            trl.Description = Global.GetString("Tablespaces {0}", database);
            return trl;
        }
    }
}
