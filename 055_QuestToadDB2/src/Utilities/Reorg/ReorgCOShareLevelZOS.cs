/*
 * Holds the share-level options of a DB2 for z/OS REORG command as properties for a property grid,
 * grouped and ordered by category and order attributes. The constructor picks defaults from the
 * connection's major version and prepares two catalog queries shared by all instances: one lists
 * the table names for a creator, the other lists databases. TableNameList and
 * MappingDatabaseNameList wrap those queries as the drop-down sources named by the mapping-table
 * editors. Setting MappingTableCreator clears MappingTableName, so the table list is rebuilt for
 * the new creator. PropertyFilter decides by property name whether each option applies, using
 * ShareLevel, Deadline, MaxRo, ReorgMode, the mapping mode and the server version.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;
using Quest.Toad.DB2.Common;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.DB2.Utilities.Reorg
{
    public sealed class ReorgCOShareLevelZOS : DB2BaseUtilObject
    {

        private ITrl m_maptablecreator;
        private ITrl m_maptablename;
        /// <summary>
        /// Cached table-name list. TableNameList replaces it while the chosen name is null and
        /// otherwise reuses it with an updated parameter.
        /// </summary>
        private SqlTrl m_maptablenameTrl;
        /// <summary>
        /// Static, so the first constructor that finds it null builds it and every later instance
        /// reuses the same query definition.
        /// </summary>
        private static Sql m_maptablenameSql;

        private ITrl m_mappingDatabaseName;
        private SqlTrl m_mappingDatabaseNameList;
        private static Sql m_mappingDatabaseNameListSql;

        public ReorgCOShareLevelZOS(IConnection _conn)
        {
            Connection = _conn;

            // The single ? is filled from the parameter array that TableNameList sets to the
            // creator schema. The list therefore holds the tables owned by that creator, sorted by
            // name.
            string tempMT = @"select sysibm.rtrim(name) as name from sysibm.systables where creator = ? order by name for fetch only with ur";
            // Lists databases that are not implicit and leaves out three system names, sorted by
            // name. It backs the MAPPINGDATABASE choice.
            string tempMDB = @"select sysibm.rtrim(NAME) as NAME from sysibm.sysdatabase where TYPE = '' and IMPLICIT= 'N' and NAME not in ('DSNDB01', 'DSNDB06', 'DSNDB07') order by name for fetch only with ur" ;

            // The default creator path is the schema list location plus the connection's last
            // schema, encoded as one path segment.
            string schemaPath = Connection.SchemaTrl.Location + "/" + TrlParser.Encode(Connection.LastSchema);

            m_maptablecreator = new Quest.Toad.DB2.Trl.Schema.SchemaTrl(schemaPath, Connection);

            if (m_maptablenameSql == null)
            {
                m_maptablenameSql = new Sql(typeof(SqlTrl), "ReorgMappingTableName", "ReorgMappingTableName", tempMT, "DB2ZOS","8.1" );
            }
            if (m_mappingDatabaseNameListSql == null)
            {
                m_mappingDatabaseNameListSql = new Sql(typeof(SqlTrl), "ReorgMappingDatabaseName", "ReorgMappingDatabaseName", tempMDB, "DB2ZOS","11.0");
            }

            if (Connection != null)
            {
                 // Version 11 or later defaults to the system-determined mode and DRAIN ALL, and
                 // earlier versions default to an explicit mapping table and DRAIN WRITERS. For
                 // example, major 12 gives DEFAULT and All, while major 10 gives MAPPINGTABLE and
                 // Writers.
                 MappingTableCreationMode = Connection.Version.Major >= 11 ? MappingTableCreationModeEnum.DEFAULT : MappingTableCreationModeEnum.MAPPINGTABLE;
                 LogDrain = Connection.Version.Major >= 11 ? DrainEnum.All : DrainEnum.Writers;
            }
        }

        [GlobalizedCategory("\t General"), GlobalizedName("Share level"), GlobalizedDescription("Keyword: SHRLEVEL"), DefaultValue(ShrLevelEnum.None), PropertyChange(true), PropertyOrder(1)]
        public ShrLevelEnum ShareLevel { get; set; }

        [GlobalizedCategory("\t\t Log Processing"), PropertyChange(true), GlobalizedName("Last log specification"), GlobalizedDescription("Keyword: MAXRO"), PropertyOrder(1)]
        public LastLogEnum MaxRo { get; set; }

        [GlobalizedCategory("\t\t Log Processing"), GlobalizedName("Maximum time for last log"), GlobalizedDescription("Keyword: MAXRO <n>"), PropertyOrder(2), DefaultValue(300)]
        public int MaxRoTime { get; set; }

        [GlobalizedCategory("\t\t Log Processing"), GlobalizedName("Drain behavior after logging"), GlobalizedDescription("Keyword: DRAIN"), PropertyOrder(3)]
        public DrainEnum LogDrain { get; set; }


        [GlobalizedCategory("\t\t\t Longlog Message Handling"), GlobalizedName("If Longlog message"), GlobalizedDescription("Keyword: LONGLOG"), PropertyOrder(1)]
        public LongLogEnum LongLog { get; set; }

        [GlobalizedCategory("\t\t\t Longlog Message Handling"), GlobalizedName("Longlog delay"), GlobalizedDescription("Keyword: DELAY"), DefaultValue((Int16)1200), PropertyOrder(2)]
        public Int16 LongLogDelay { get; set; }


        [GlobalizedCategory("\t\t\t\t Drain"), GlobalizedName("Wait"), GlobalizedDescription("Keyword: DRAIN_WAIT"), PropertyOrder(1)]
        public Int16 DrainWait { get; set; }

        [GlobalizedCategory("\t\t\t\t Drain"), GlobalizedName("Retry"), GlobalizedDescription("Keyword: RETRY"), DefaultValue(-1), PropertyOrder(2)]
        public Int16 DrainRetry { get; set; }

        [GlobalizedCategory("\t\t\t\t Drain"), GlobalizedName("Retry delay"), GlobalizedDescription("Keyword: RETRY_DELAY"), DefaultValue(300), PropertyOrder(3)]
        public Int16 DrainRetryDelay { get; set; }

        #region MappingTable Mode v11

        [GlobalizedCategory("\t\t\t\t Mapping Table"), GlobalizedName("Mapping table creation mode"), GlobalizedDescription("Switch between MAPPINGTABLE or MAPPINGDATABASE options"), PropertyChange(true), PropertyOrder(1)]
        public MappingTableCreationModeEnum MappingTableCreationMode { get; set; }

        [GlobalizedCategory("\t\t\t\t Mapping Table"), GlobalizedName("Creator"), GlobalizedDescription("Keyword: MAPPINGTABLE"), TrlEditor("SchemaListTrl", TrlDisplayType.DropDown), Required(typeof(TrlEditor)), Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor)), PropertyOrder(2)]
        public ITrl MappingTableCreator
        {
            get { return m_maptablecreator; }
            // Replaces the creator only when its location differs, but clears MappingTableName on
            // every assignment, even one with the same location.
            set
            {
                if (m_maptablecreator.Location != value.Location)
                {
                    m_maptablecreator = value;
                }
                MappingTableName = null;
            }
        }

        /// <summary>
        /// With XmlIgnore, XmlSerializer skips the chosen table when it stores the other options.
        /// </summary>
        [GlobalizedCategory("\t\t\t\t Mapping Table"), GlobalizedName("Table name"), GlobalizedDescription("Keyword: MAPPINGTABLE"), TrlEditor("TableNameList", TrlDisplayType.DropDown, null, null, false), Required(typeof(TrlEditor)), Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor)), PropertyOrder(3), XmlIgnore]
        public ITrl MappingTableName
        {
            get { return m_maptablename; }
            set { m_maptablename = value; }
        }

        [Browsable(false)]
        public ITrl SchemaListTrl
        {
            get
            {
                return Connection.SchemaTrl;
            }
        }

        [Browsable(false), XmlIgnore]
        public SqlTrl TableNameList
        {
            get
            {
                ITrl typeTrl = Connection.TypeTrl;

                string location = typeTrl.Location + "REORGZOSMAPPINGTABLE";
                // The database object part of the creator's path does two jobs: it ends the list's
                // location and it becomes the query parameter.
                string schema = m_maptablecreator.Parser.DatabaseObject;

                // For a creator whose object is ABC, the location becomes the type location
                // followed by REORGZOSMAPPINGTABLE/ABC.
                location += "/" + TrlParser.Encode(schema);

                TrlParser parser = new TrlParser(location);

                // A null table name, or a missing SqlTrl, is used as the signal to create a new
                // SqlTrl. This happens on the first read and after every creator change.
                if (m_maptablename == null || m_maptablenameTrl == null)
                {
                    m_maptablenameTrl = new SqlTrl(location, Connection);
                    m_maptablenameTrl.Parameters = new object[] { schema };
                    // Falls back to the shared static query when the new SqlTrl has none of its
                    // own.
                    if (m_maptablenameTrl.Sql == null)
                    {
                        m_maptablenameTrl.Sql = m_maptablenameSql;
                    }

                    m_maptablenameTrl.Description = Global.GetString("Tables {0}", schema);
                   
                }
                else
                {
                    ((object[])m_maptablenameTrl.Parameters)[0] = schema;
                    // The list object is kept, but its first parameter now names the current
                    // schema. Invalidating the cache makes the next fetch run the query again
                    // rather than return rows for an earlier creator.
                    m_maptablenameTrl.InvalidateCache();
                }
                return m_maptablenameTrl;
            }
        }

        [GlobalizedCategory("\t\t\t\t Mapping Table"), GlobalizedName("Database name"), GlobalizedDescription("Keyword: MAPPINGDATABASE"), TrlEditor("MappingDatabaseNameList", TrlDisplayType.DropDown, false), Required(typeof(TrlEditor)), Editor(typeof(TrlEditor), typeof(System.Drawing.Design.UITypeEditor)), PropertyOrder(4), XmlIgnore]
        public ITrl MappingDatabaseName
        {
            get
            {
                return m_mappingDatabaseName;
            }
            set
            {
                m_mappingDatabaseName = value;
            }
        }

        [Browsable(false), XmlIgnore]
        public SqlTrl MappingDatabaseNameList
        {
            get
            {
                // The location is fixed and does not depend on any other option, so one list
                // serves the whole instance.
                string location = Connection.TypeTrl.Location + "REORGZOSMAPPINGDATABASE/";

                TrlParser parser = new TrlParser(location);

                // Built once per instance. Later reads keep the object and only invalidate its
                // cache, so the database list is fetched again.
                if (m_mappingDatabaseNameList == null)
                {
                    m_mappingDatabaseNameList = new SqlTrl(location, Connection);
                    m_mappingDatabaseNameList.Sql = m_mappingDatabaseNameListSql;
                    m_mappingDatabaseNameList.Description = Global.GetString("Databases {0}");
                }
                else
                {
                    m_mappingDatabaseNameList.InvalidateCache();
                }
                return m_mappingDatabaseNameList;
            }
        }

        #endregion

        #region Deadline to Timeout

        [GlobalizedCategory("\t\t\t\t\t Deadline to Timeout"), GlobalizedName("Timeout specification"), GlobalizedDescription("Keyword: DEADLINE"), PropertyChange(true), PropertyOrder(1)]
        public DeadlineEnum Deadline { get; set; }

        [GlobalizedCategory("\t\t\t\t\t Deadline to Timeout"), GlobalizedName("Deadline timestamp"), GlobalizedDescription("Keyword: DEADLINE <timestamp>"), PropertyOrder(2)]
        public DateTime DeadlineTimestamp { get; set; }

        [GlobalizedCategory("\t\t\t\t\t Deadline to Timeout"), GlobalizedName("Deadline timestamp"), GlobalizedDescription("Keyword: DEADLINE <labeled-duration-expression>"), DefaultValue(DeadlineSysTS.CURRENT_DATE), PropertyOrder(2)]
        public DeadlineSysTS DeadlineSystemValue { get; set; }

        [GlobalizedCategory("\t\t\t\t\t Deadline to Timeout"), GlobalizedName("Deadline timestamp"), GlobalizedDescription("Keyword: DEADLINE <labeled-duration-expression>"), DefaultValue(DeadlinePlusMinus.Plus), PropertyOrder(3)]
        public DeadlinePlusMinus DeadlinePlusMinusValue { get; set; }

        [GlobalizedCategory("\t\t\t\t\t Deadline to Timeout"), GlobalizedName("Elapsed value"), GlobalizedDescription("Keyword: DEADLINE <labeled-duration-expression>"), PropertyOrder(4)]
        public int DeadlineValue { get; set; }

        [GlobalizedCategory("\t\t\t\t\t Deadline to Timeout"), GlobalizedName("Elapsed value unit"), GlobalizedDescription("Keyword: DEADLINE <labeled-duration-expression>"), PropertyOrder(5)]
        public Doe.Table.PartDurationEnum DeadlineDuration { get; set; }

        [GlobalizedCategory("\t\t\t\t\t Deadline to Timeout"), GlobalizedName("Timeout action"), PropertyOrder(5)]
        public TimeoutActionEnum TimeoutAction { get; set; }

        #endregion
        
        #region enums
        public enum LastLogEnum
        {
            Defer,
            Time
        }

        public enum DeadlineEnum
        {
            None,
            Timestamp,
            Elapsed
        }

        public enum LongLogEnum
        {
            Continue,
            Terminate,
            Drain
        }

        public enum DrainEnum
        {
            All,
            Writers
        }

        public enum TimeoutActionEnum
        {
            Abend,
            Term
        }

        public enum DeadlinePlusMinus
        {
            [GlobalizedName("+")]
            Plus,
            [GlobalizedName("-")]
            Minus
        }

        public enum DeadlineSysTS
        {
            CURRENT_DATE,
            CURRENT_TIMESTAMP
        }

        /// <summary>
        /// The constructor picks DEFAULT on version 11 or later. MAPPINGTABLE makes PropertyFilter
        /// offer creator and table name, and MAPPINGDATABASE offers the database name instead.
        /// </summary>
        public enum MappingTableCreationModeEnum
        {
            [GlobalizedName("System determined")]
            DEFAULT,
            [GlobalizedName("Mapping table")]
            MAPPINGTABLE,
            [GlobalizedName("Mapping database")]
            MAPPINGDATABASE
        }

        #endregion

        #region PropertyFilter
        protected override bool ForceReadOnly(PropertyDescriptor oProp)
        {
            return base.ForceReadOnly(oProp);
           
        }

        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            // Decides by property name alone, and the base class filter is not called here.
            return PropertyFilter(oProp.Name);
        }

        /// <summary>
        /// Returns true when an option fits the current choices, and any name not listed falls
        /// through to true. ShareLevel None rules out every deadline and drain setting, and Change
        /// is required for the log, timeout and mapping options.
        /// </summary>
        private bool PropertyFilter(string name)
        {
            switch (name)
            {
                case "DeadlineTimestamp":
                    // For example, ShareLevel Change with Deadline Elapsed gives false here and
                    // true for the four elapsed-value properties below.
                    return ShareLevel != ShrLevelEnum.None && Deadline == DeadlineEnum.Timestamp;
                case "DeadlineValue":
                case "DeadlinePlusMinusValue":
                case "DeadlineDuration":
                case "DeadlineSystemValue":
                   return ShareLevel != ShrLevelEnum.None && Deadline == DeadlineEnum.Elapsed;                
                case "Deadline":
                case "DrainWait":
                case "DrainRetry":
                case "DrainRetryDelay":
                    return ShareLevel != ShrLevelEnum.None;
                case "MappingTableCreationMode":
                    // Choosing the mode needs a non-null connection of version 11 or later as well
                    // as SHRLEVEL CHANGE.
                    return Connection != null && Connection.Version.Major >= 11 && ShareLevel == ShrLevelEnum.Change;
                case "MappingTableCreator":
                case "MappingTableName":
                    // There is no version test here. Before version 11 the constructor sets
                    // MAPPINGTABLE and the mode itself is not offered, so with that default the
                    // creator and table name apply whenever Change is chosen on a table space.
                    return (ShareLevel == ShrLevelEnum.Change && ReorgMode == ReorgModeEnum.TableSpace && MappingTableCreationMode == MappingTableCreationModeEnum.MAPPINGTABLE);
                case "MappingDatabaseName":
                    // Repeats the version and connection checks, because MAPPINGDATABASE exists
                    // only among the version 11 mode choices.
                    return Connection != null && Connection.Version.Major >= 11 && ShareLevel == ShrLevelEnum.Change && ReorgMode == ReorgModeEnum.TableSpace && MappingTableCreationMode == MappingTableCreationModeEnum.MAPPINGDATABASE;
                case "MaxRo":
                case "LogDrain":
                case "LongLog":
                case "LongLogDelay":                 
                case "TimeoutAction":
                    return ShareLevel == ShrLevelEnum.Change;
                case "MaxRoTime":
                    // The time value applies only when MAXRO uses an explicit time instead of
                    // Defer.
                    return ShareLevel == ShrLevelEnum.Change && MaxRo == LastLogEnum.Time;
            }
            return true;
        }

        #endregion
        
    }
}
