/*
 * Holds the option sets for a DB2 z/OS REBUILD INDEX utility run and works out which of those
 * options are offered for editing. RebuildIXCmdPropZOS carries the command-wide settings: general
 * options, statistics, log processing, longlog and drain. RebuildIXObjPropZOS carries per-object
 * statistics settings, the object's identity and a list of RebuildIXPartitions entries that mark
 * which partitions are selected. Each class overrides PropertyFilter to return a yes/no per
 * property name. For the command class the answer depends on Mode, the statistics flag, other
 * option values and the major version of the current Connection. The object class checks only its
 * own statistics flags.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.DB2.Utilities.Base;
using Quest.Toad.DB2.Utilities.Common;
using Quest.Toad.DB2.Utilities.Reorg;
using Quest.Toad.DB2.Utilities.Runstats;
using static Quest.Toad.DB2.Utilities.Common.UtilityCommonEnums;

using static Quest.Toad.DB2.Utilities.Rebuild.RebuildIXCmdPropZOS;

namespace Quest.Toad.DB2.Utilities.Rebuild
{
    #region Command REBUILD INDEX properties
    /// <summary>
    /// Command REBUILD INDEX properties.
    /// </summary>
    public sealed class RebuildIXCmdPropZOS : DB2BaseUtilObject
    {
        /// <summary>
        /// Starts at the first member of the Mode enum unless a constructor sets it. PropertyFilter
        /// reads this field directly, so most statistics options depend on it.
        /// </summary>
        private RebuildIndexZOS.Mode m_mode;
        /// <summary>
        /// Update starts at All, while History and Report keep their enum's zero value.
        /// </summary>
        private StatsUpdateHistoryEnum m_update = StatsUpdateHistoryEnum.All;
        private StatsUpdateHistoryEnum m_history;
        private StatsReportEnum m_report;
        /// <summary>
        /// Starting at Time means MaxRoTime passes the filter as soon as ShareLevel is Change on a
        /// version 9 or later connection.
        /// </summary>
        private ReorgCOShareLevelZOS.LastLogEnum m_maxro = ReorgCOShareLevelZOS.LastLogEnum.Time;
        private ReorgCOShareLevelZOS.LongLogEnum m_longlog;

        /// <summary>
        /// The field initializer is what gives LongLogDelay its starting value of 1200; the
        /// DefaultValue attribute on the property assigns nothing.
        /// </summary>
        private short m_delay = 1200;
        /// <summary>
        /// Numcols starts at 1 and Count at 10; both stay hidden until the default-values options
        /// allow them.
        /// </summary>
        private short m_numcols = 1;
        private short m_count = 10;

        /// <summary>
        /// Constructor
        /// </summary>
        public RebuildIXCmdPropZOS()
        {
            // These are auto-properties, so their starting values can only be set here. Drain wait
            // starts at 60 and retry at 6.
            DrainRetry = 6;
            DrainWait = 60;
            Clone = false;
            UseParallel = false;
            ParallelTasks = 0;
            // Starting at true means that, on a pre-version-11 connection, Numcols and Count are
            // hidden until the user clears this flag.
            DefaultValues = true;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_mode"></param>
        public RebuildIXCmdPropZOS(RebuildIndexZOS.Mode _mode) : this()
        {
            // this() runs first, so every default is already in place. The field is written
            // directly, so no OnPropertiesUpdated notification fires from the constructor.
            m_mode = _mode;
        }

        #region GENERAL

        /// <summary>
        /// Mode: Index or index space
        /// </summary>
        [Browsable(false)]
        [PropertyChange(true)]
        public RebuildIndexZOS.Mode Mode
        {
            get { return m_mode; }
            set
            {
                m_mode = value;
                // Mode decides whether most statistics options pass PropertyFilter. Raising the
                // update with null arguments tells listeners that the visible set may have
                // changed.
                OnPropertiesUpdated(this, null);
            }

        }

        /// <summary>
        /// Scope enumeration.
        /// </summary>
        public enum ScopeEnum
        {
            /// <summary>
            /// All is 0, so a new instance has Scope All without any assignment.
            /// </summary>
            All = 0, Pending,
        }

        /// <summary>
        /// Scope for rebuild.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Scope")]
        [PropertyOrder(1)]
        public ScopeEnum Scope
        {
            get;
            set;
        }

        /// <summary>
        /// Define new data sets ignoring the current status.
        /// Keyword: If yes: DEFER
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Do not delete and define VSAM datasets")]
        [PropertyOrder(2)]
        public bool Reuse
        {
            get;
            set;
        }

        /// <summary>
        /// Device for sort temporary files.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Device for work datasets")]
        [PropertyOrder(3)]
        public string SortDevice
        {
            get;
            set;
        }

        /// <summary>
        /// Number of DFSORT work files.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Number of temporary DFSORT datasets")]
        [PropertyOrder(4)]
        public int SortNumber
        {
            get;
            set;
        }

        /// <summary>
        /// Rebuild clone indexes.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Reconstruct clone table indexes only")]
        [PropertyOrder(5)]
        public bool Clone
        {
            get;
            set;
        }

        /// <summary>
        /// Use parallel subtasks.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Parallel subtasks")]
        [PropertyChange(true)]
        [GlobalizedDescription("Keyword: PARALLEL. Max number of parallel subtasks.")]
        [PropertyOrder(6)]
        public bool UseParallel
        {
            // Marked PropertyChange because ParallelTasks only passes the filter while this flag
            // is true and the connection is version 11 or later.
            get;
            set;
        }

        /// <summary>
        /// Value for PARALLEL keyword. If not 0 then used.
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Number of parallel subtasks")]
        [GlobalizedDescription("Keyword: PARALLEL. Max number of parallel subtasks.")]
        [PropertyOrder(7)]
        public short ParallelTasks
        {
            // Starts at 0 from the constructor; the summary treats 0 as leaving the PARALLEL value
            // unused.
            get;
            set;
        }

        /// <summary>
        /// RBALRSN Conversion keyword
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("RBA\\LRSN conversion")]
        [GlobalizedDescription("Keyword: RBALRSN_CONVERSION. Specifies the RBA or LRSN format")]
        [PropertyOrder(8)]
        public UtilityCommonEnums.UtilityRbalrsnConverionEnum RBALRSN
        {
            get;
            set;
        }

        /// <summary>
        /// Collect statistics (yes or no).
        /// </summary>
        [GlobalizedCategory("\t General")]
        [GlobalizedName("Collect statistics")]
        [PropertyChange(true)]
        [PropertyOrder(9)]
        public bool CollectStatistics
        {
            // Backed by an explicit field because PropertyFilter reads m_collectstats rather than
            // the property.
            get { return m_collectstats; } set { m_collectstats = value; }
        }

        /// <summary>
        /// False by default, so every statistics and correlation option is filtered out until the
        /// user turns collection on.
        /// </summary>
        private bool m_collectstats = false;

        /// <summary>
        /// Collect object statistics for REPORTONLY, UPDATEONLY or BOTH.
        /// </summary>
        [GlobalizedCategory("\t\t Statistics Specification")]
        [GlobalizedName("Report")]
        [PropertyOrder(1)]
        public StatsReportEnum Report
        {
            // Report, Update, History and ForceRollup pass the filter only when collection is on
            // and Mode is not Index.
            get { return m_report; }
            set { m_report = value; }
        }

        /// <summary>
        /// Collect object statistics for UPDATEONLY, UPDATEALL or BOTH.
        /// </summary>
        [GlobalizedCategory("\t\t Statistics Specification")]
        [GlobalizedName("Update")]
        [PropertyOrder(2)]
        public StatsUpdateHistoryEnum Update
        {
            get { return m_update; }
            set { m_update = value; }
        }

        /// <summary>
        /// Collect object statistics for HISTORYONLY, HISTORYALL or BOTH.
        /// </summary>
        [GlobalizedCategory("\t\t Statistics Specification")]
        [GlobalizedName("History")]
        [PropertyOrder(3)]
        public StatsUpdateHistoryEnum History
        {
            get { return m_history; }
            set { m_history = value; }
        }

        /// <summary>
        /// Collect object statistics for FORCE AGGREGATION.
        /// </summary>
        [GlobalizedCategory("\t\t Statistics Specification")]
        [GlobalizedName("Force rollup")]
        [PropertyOrder(4)]
        public StatsReportEnum ForceRollup
        {
            get;
            set;
        }

        /// <summary>
        /// Gather KEYCARD statistics.
        /// </summary>
        [GlobalizedCategory("\t\t\t Correlation Statistics Specification")]
        [GlobalizedName("Keycard")]
        [PropertyOrder(1)]
        public bool KeyCard
        {
            get;
            set;
        }

        /// <summary>
        /// Gather default values statistics.
        /// </summary>
        [GlobalizedCategory("\t\t\t Correlation Statistics Specification")]
        [GlobalizedName("Use default values")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        public bool DefaultValues
        {
            // Offered only on pre-version-11 connections; DefaultValuesV11 takes its place on
            // version 11 or later, and the filter makes the two mutually exclusive.
            get;
            set;
        }
        /// <summary>
        /// Default value stats V11
        /// </summary>
        [GlobalizedCategory("\t\t\t Correlation Statistics Specification")]
        [GlobalizedName("Statistics collection type")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        public UtilityCorrelationStatsEnum DefaultValuesV11
        {
            // Shares PropertyOrder 2 with DefaultValues, which is fine because only one of them
            // passes the filter at a time. The filter compares it against Frequent and Histogram.
            get;
            set;
        }

        /// <summary>
        /// Gather statistics on the index columns 
        /// </summary>
        [GlobalizedCategory("\t\t\t Correlation Statistics Specification")]
        [GlobalizedName("Number of index columns")]
        [PropertyOrder(3)]
        public short Numcols
        {
            get
            {
                return m_numcols;
            }
            set
            {
                m_numcols = value;
            }
        }

        /// <summary>
        /// Gather count value statistics on the index columns 
        /// </summary>
        [GlobalizedCategory("\t\t\t Correlation Statistics Specification")]
        [GlobalizedName("Count")]
        [PropertyOrder(4)]
        public short Count
        {
            get
            {
                return m_count;
            }
            set
            {
                m_count = value;
            }
        }
        /// <summary>
        /// Gather histogram default values statistics.
        /// </summary>
        [GlobalizedCategory("\t\t\t Correlation Statistics Specification")]
        [GlobalizedName("Default values for histogram")]
        [PropertyChange(true)]
        [PropertyOrder(6)]
        public bool HistStatsDefault
        {
            // Backed by h_default, which starts at true, so HistNumCols and HistNumQuantiles stay
            // hidden until this is cleared.
            get { return h_default; }
            set { h_default = value; }
        }


        /// <summary>
        /// Number of Columns
        /// </summary>
        [GlobalizedCategory("\t\t\t Correlation Statistics Specification")]
        [GlobalizedName("Number of index columns")]
        [PropertyOrder(7)]
        public short HistNumCols
        {
            // Starts at 1 index column, from h_numcols.
            get { return h_numcols; }
            set { h_numcols = value; }
        }

        /// <summary>
        /// Number of Quantiles for histogram
        /// </summary>
        [GlobalizedCategory("\t\t\t Correlation Statistics Specification")]
        [GlobalizedName("Number of quantiles")]
        [PropertyOrder(8)]
        public short HistNumQuantiles
        {
            // Starts at 100 quantiles, from h_quantiles.
            get { return h_quantiles; }
            set { h_quantiles = value; }
        }

        /// <summary>
        /// Gather histogram default value statistics.
        /// </summary>
        private bool h_default = true;

        /// <summary>
        /// Number of index columns
        /// </summary>
        private short h_numcols = 1;

        /// <summary>
        /// Number of quantiles
        /// </summary>
        private short h_quantiles = 100;

        /// <summary>
        /// Share level value.
        /// </summary>
        [GlobalizedCategory("\t\t\t\t Log Processing")]
        [GlobalizedName("Share level")]
        [GlobalizedDescription("Keyword: SHRLEVEL")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public RebuildIXShareLevelEnum ShareLevel
        {
            // The backing field keeps the enum's zero value until set. Change is the value that
            // unlocks MaxRo, LongLog, LongLogDelay and MaxRoTime.
            get { return m_sharelevel; }
            set { m_sharelevel = value; }
        }
        private RebuildIXShareLevelEnum m_sharelevel;

        /// <summary>
        /// Last log.
        /// </summary>
        [GlobalizedCategory("\t\t\t\t Log Processing")]
        [GlobalizedName("Last log specification")]
        [GlobalizedDescription("Keyword: MAXRO")]
        [PropertyChange(true)]
        [PropertyOrder(10)]
        public ReorgCOShareLevelZOS.LastLogEnum MaxRo
        {
            // Marked PropertyChange because MaxRoTime passes the filter only while this is Time.
            get { return m_maxro; }
            set { m_maxro = value; }
        }

        /// <summary>
        /// Maximum time for last log.
        /// </summary>
        [GlobalizedCategory("\t\t\t\t Log Processing")]
        [GlobalizedName("Maximum time for last log")]
        [GlobalizedDescription("Keyword: MAXRO <n>")]
        [PropertyOrder(20)]
        public int MaxRoTime
        {
            // An auto-property with no initializer, so it starts at 0.
            get;
            set;
        }

        /// <summary>
        /// LONGLOG value.
        /// </summary>
        [GlobalizedCategory("\t\t\t\t\t Longlog Message Handling")]
        [GlobalizedName("If Longlog message")]
        [GlobalizedDescription("Keyword: LONGLOG")]
        [PropertyOrder(10)]
        public ReorgCOShareLevelZOS.LongLogEnum LongLog
        {
            get { return m_longlog; }
            set { m_longlog = value; }
        }

        /// <summary>
        /// Longlog delay.
        /// </summary>
        [GlobalizedCategory("\t\t\t\t\t Longlog Message Handling")]
        [GlobalizedName("Longlog delay")]
        [GlobalizedDescription("Keyword: DELAY")]
        [DefaultValue(1200)]
        [PropertyOrder(20)]
        public short LongLogDelay
        {
            // Visible under the same rule as MaxRo and LongLog: version 9 or later with ShareLevel
            // Change.
            get { return m_delay; }
            set { m_delay = value; }
        }

        /// <summary>
        /// WAIT value.
        /// </summary>
        [GlobalizedCategory("\t\t\t\t\t\t Drain")]
        [GlobalizedName("Wait")]
        [GlobalizedDescription("Keyword: DRAIN_WAIT")]
        [PropertyOrder(10)]
        public short DrainWait
        {
            // DrainWait, DrainRetry and DrainRetryDelay, together with ShareLevel and Clone, pass
            // the filter only on version 9 or later.
            get;
            set;
        }

        /// <summary>
        /// Number of drain retries.
        /// </summary>
        [GlobalizedCategory("\t\t\t\t\t\t Drain")]
        [GlobalizedName("Retry")]
        [GlobalizedDescription("Keyword: RETRY")]
        [PropertyOrder(20)]
        public short DrainRetry
        {
            get;
            set;
        }

        /// <summary>
        /// Delay until a new SQL DRAIN or claim is retried: default = 300 seconds.
        /// </summary>
        [GlobalizedCategory("\t\t\t\t\t\t Drain")]
        [GlobalizedName("Retry delay")]
        [GlobalizedDescription("Keyword: RETRY_DELAY")]
        [DefaultValue(300)]
        [PropertyOrder(30)]
        public short DrainRetryDelay
        {
            // An auto-property with no initializer and no constructor assignment, so it starts at
            // 0.
            get;
            set;
        }

        #endregion

        /// <summary>
        /// Reduces the descriptor to its name so that all the rules live in the string-based
        /// overload below.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            return PropertyFilter(oProp.Name);
        }

        /// <summary>
        /// Returns true for any name it does not list. Listed names are gated by Mode, the
        /// statistics flags, other option values and the connection version.
        /// </summary>
        private bool PropertyFilter(string name)
        {
            // Both flags are false when there is no Connection, so every version-gated option is
            // filtered out. For example, Major 10 gives lV9 true and lV11 false.
            bool lV9 = Connection != null && Connection.Version.Major >= 9;
            bool lV11 = Connection != null && Connection.Version.Major >= 11;

            switch (name)
            {
                // These options require a mode other than Index and collection switched on. In
                // Index mode they are hidden even if m_collectstats is still true.
                case "KeyCard":
                case "Update":
                case "History":
                case "Report":
                case "ForceRollup":
                    return m_mode != RebuildIndexZOS.Mode.Index && m_collectstats;
                // Splits the default-values choice by version: for instance, Major 11 shows only
                // DefaultValuesV11, while Major 10 shows only DefaultValues.
                case "DefaultValues":
                    return m_mode != RebuildIndexZOS.Mode.Index && m_collectstats && !lV11;
                case "DefaultValuesV11":
                    return (m_mode != RebuildIndexZOS.Mode.Index && m_collectstats) && lV11;
                // Hiding CollectStatistics in Index mode leaves its stored value unchanged.
                case "CollectStatistics":
                    return m_mode != RebuildIndexZOS.Mode.Index;
                // On a version 11 connection DefaultValues is still true from the constructor, so
                // in practice Numcols and Count appear only when DefaultValuesV11 is Frequent. The
                // property value is read even where that option itself is filtered out.
                case "Numcols":
                case "Count":
                    return ((DefaultValues == false || DefaultValuesV11 == UtilityCorrelationStatsEnum.Frequent) &&
                        m_mode != RebuildIndexZOS.Mode.Index && m_collectstats == true);

                // Depends only on DefaultValuesV11 being Histogram and on CollectStatistics;
                // neither Mode nor the connection version is tested here.
                case "HistStatsDefault":
                    return (DefaultValuesV11 == UtilityCorrelationStatsEnum.Histogram && CollectStatistics);
                // For example, with Histogram selected and collection on, clearing
                // HistStatsDefault makes both histogram sizes pass.
                case "HistNumCols":
                case "HistNumQuantiles":
                    return HistStatsDefault == false && CollectStatistics == true && DefaultValuesV11 == UtilityCorrelationStatsEnum.Histogram;


                // These pass for any connection whose major version is 9 or higher, and never
                // without a connection.
                case "ShareLevel":
                case "DrainWait":
                case "DrainRetry":
                case "DrainRetryDelay":
                case "Clone":
                    return lV9;
                // For example, Major 9 with ShareLevel Change and MaxRo Time gives true. Switching
                // MaxRo away from Time hides the field but keeps its value.
                case "MaxRoTime":
                    return lV9 == true && m_sharelevel == RebuildIXShareLevelEnum.Change && m_maxro == ReorgCOShareLevelZOS.LastLogEnum.Time;
                case "MaxRo":
                // MaxRo, LongLog and LongLogDelay apply only with ShareLevel Change on version 9
                // or later.
                case "LongLog":
                case "LongLogDelay":
                    return lV9 == true && m_sharelevel == RebuildIXShareLevelEnum.Change;
                case "UseParallel":
                    return lV11;
                // Tracks UseParallel, which is why that flag is marked PropertyChange.
                case "ParallelTasks":
                    return UseParallel && lV11;
                case "RBALRSN":
                    return lV11;
                // Names not listed, such as Scope, Reuse, SortDevice and SortNumber, fall through
                // to true.
                default:
                    break;
            }
            return true;
        }
    }

    #endregion

    #region Object REBUILD INDEX properties

    /// <summary>
    /// Object REBUILD INDEX properties.
    /// </summary>
    public sealed class RebuildIXObjPropZOS : DB2BaseUtilObject
    {
        /// <summary>
        /// Created in the parameterless constructor, which every other constructor chains to. The
        /// Partitions setter can replace it.
        /// </summary>
        private List<RebuildIXPartitions> m_llParts;
        /// <summary>
        /// Matches the command class: Update starts at All, while History and Report keep their
        /// enum's zero value.
        /// </summary>
        private StatsUpdateHistoryEnum m_update = StatsUpdateHistoryEnum.All;
        private StatsUpdateHistoryEnum m_history;
        private StatsReportEnum m_report;

        /// <summary>
        /// Set only by the constructors; it decides which identity fields the three-argument
        /// constructor fills.
        /// </summary>
        [Browsable(false)]
        public RebuildIndexZOS.Mode Mode { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        public RebuildIXObjPropZOS() : base()
        {
            // Allocating here means the chained constructors all start with an empty partition
            // list rather than null.
            m_llParts = new List<RebuildIXPartitions>();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_mode"></param>
        public RebuildIXObjPropZOS(RebuildIndexZOS.Mode _mode) : this()
        {
           // Only the mode is set; the name and location fields remain unset.
           Mode = _mode;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="name"></param>
        /// <param name="_mode"></param>
        public RebuildIXObjPropZOS(string schema, string name, RebuildIndexZOS.Mode _mode) : this()
        {
            // In Index mode the two strings are stored as Database and TablespaceName. For
            // example, ("DB1", "TS1", Index) sets Database "DB1" and TablespaceName "TS1", while
            // any other mode stores them as Schema and Name.
            if (_mode == RebuildIndexZOS.Mode.Index)
            {
                Database = schema;
                TablespaceName = name;
            }
            else
            {
                Schema = schema;
                Name = name;
            }

          
            // Assigned after the name fields; nothing here reads Mode while filling them.
            Mode = _mode;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="schema"></param>
        /// <param name="name"></param>
        /// <param name="db"></param>
        /// <param name="ts"></param>
        /// <param name="_mode"></param>
        public RebuildIXObjPropZOS(string schema, string name, string db, string ts, RebuildIndexZOS.Mode _mode) : this()
        {
            // Fills all four identity fields whatever the mode, unlike the three-argument
            // constructor.
            Schema = schema;
            Name = name;
            TablespaceName = ts;
            Database = db;
            Mode = _mode;
        }

        /// <summary>
        /// Flag set if the index space is partitioned.
        /// </summary>
        [Browsable(false)]
        public bool IsPartitioned
        {
            // A plain flag that the caller sets; nothing in this class reads it.
            get;
            set;
        }
        /// <summary>
        /// Flag set if the partitions were already loaded.
        /// </summary>
        [Browsable(false)]
        public bool PartsLoaded
        {
            // A plain flag that the caller sets, so a loaded partition list is marked separately
            // from its contents.
            get; set;
        }

        /// <summary>
        /// Flag set when all Index Partitions are selected. Used for a Partitioned Index Space.
        /// </summary>
        [Browsable(false)]
        public bool AllPartsSelected
        {
            // Stops at the first unselected partition. For example, with partitions 1, 2 and 3
            // where 2 is cleared, it returns false after checking 2. An empty list yields true.
            get
            {
                bool lAllSelected = true;
                foreach (RebuildIXPartitions xPart in m_llParts)
                {
                    if (xPart.Selected == false)
                    {
                        lAllSelected = false;
                        break;
                    }
                }
                return lAllSelected;
            }
        }
        #region General

        /// <summary>
        /// Collect statistics (yes or no).
        /// </summary>
        [GlobalizedCategory("\t Statistics Specification")]
        [GlobalizedName("Collect statistics")]
        [PropertyChange(true)]
        [PropertyOrder(1)]
        public bool CollectStatistics
        {
            // An auto-property that starts false, so every statistics option of the object is
            // filtered out at first.
            get;
            set;
        }

        /// <summary>
        /// Collect object statistics for UPDATEONLY, UPDATEALL or BOTH.
        /// </summary>
        [GlobalizedCategory("\t Statistics Specification")]
        [GlobalizedName("Update")]
        [PropertyOrder(3)]
        public StatsUpdateHistoryEnum Update
        {
            get { return m_update; }
            set { m_update = value; }
        }

        /// <summary>
        /// Collect object statistics for HISTORYONLY, HISTORYALL or BOTH.
        /// </summary>
        [GlobalizedCategory("\t Statistics Specification")]
        [GlobalizedName("History")]
        [PropertyOrder(4)]
        public StatsUpdateHistoryEnum History
        {
            get { return m_history; }
            set { m_history = value; }
        }

        /// <summary>
        /// Collect object statistics for REPORTONLY, UPDATEONLY or BOTH.
        /// </summary>
        [GlobalizedCategory("\t Statistics Specification")]
        [GlobalizedName("Report")]
        [PropertyOrder(5)]
        public StatsReportEnum Report
        {
            get { return m_report; }
            set { m_report = value; }
        }

        /// <summary>
        /// Collect object statistics for FORCE AGGREGATION.
        /// </summary>
        [GlobalizedCategory("\t Statistics Specification")]
        [GlobalizedName("Force rollup")]
        [PropertyOrder(2)]
        public StatsReportEnum ForceRollup
        {
            get;
            set;
        }

        /// <summary>
        /// Gather KEYCARD statistics.
        /// </summary>
        [GlobalizedCategory("\t\t Correlation Statistics Specification")]
        [GlobalizedName("Keycard")]
        [PropertyOrder(1)]
        public bool KeyCard
        {
            get;
            set;
        }

        /// <summary>
        /// Gather default values statistics.
        /// </summary>
        [GlobalizedCategory("\t\t Correlation Statistics Specification")]
        [GlobalizedName("Use default values")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        public bool DefaultValues
        {
            // Backed by m_default, which starts at true, so Numcols and Count stay hidden until it
            // is cleared.
            get { return m_default; }
            set { m_default = value; }
        }
        private bool m_default = true;

        /// <summary>
        /// Number of index columns to gather statistics on.
        /// This is for COLGROUP statistics only.
        /// </summary>
        [GlobalizedCategory("\t\t Correlation Statistics Specification")]
        [GlobalizedName("Number of index columns")]
        [PropertyOrder(3)]
        public short Numcols
        {
            // Backed by m_numcols, which starts at 1.
            get
            {
                return m_numcols;
            }
            set
            {
                m_numcols = value;
            }
        }
        private short m_numcols = 1;

        /// <summary>
        /// Number of count value statistics to gather on the index columns.
        /// This is for COLGROUP statistics only.
        /// </summary>
        [GlobalizedCategory("\t\t Correlation Statistics Specification")]
        [GlobalizedName("Count")]
        [PropertyOrder(4)]
        public short Count
        {
            // Backed by m_count, which starts at 10.
            get
            {
                return m_count;
            }
            set
            {
                m_count = value;
            }
        }
        private short m_count = 10;

        /// <summary>
        /// Name of tablespace.
        /// </summary>
        [Browsable(false)]
        public string TablespaceName
        {
            get;
            set;
        }

        /// <summary>
        /// List of partitions.
        /// </summary>
        [Browsable(false)]
        public List<RebuildIXPartitions> Partitions
        {
            // The setter swaps the whole list, and AllPartsSelected then iterates whatever list
            // was assigned.
            get { return m_llParts; }
            set { m_llParts = value; }
        }
        #endregion

        /// <summary>
        /// Delegates by property name, as the command class does.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            return PropertyFilter(oProp.Name);
        }

        /// <summary>
        /// Unlike the command filter, this one ignores Mode and the connection version; only the
        /// two flags matter.
        /// </summary>
        private bool PropertyFilter(string name)
        {
            switch (name)
            {
                case "KeyCard":
                case "DefaultValues":
                case "Update":
                case "History":
                case "Report":
                case "ForceRollup":
                    return CollectStatistics;
                case "Numcols":
                case "Count":
                    // For example, with CollectStatistics true and DefaultValues false, both sizes
                    // pass. With DefaultValues left at true, they stay hidden.
                    return DefaultValues == false && CollectStatistics == true;
                default:
                    break;
            }

            // Identity, partition and flag properties are not listed here; they rely on their
            // Browsable(false) attributes instead.
            return true;
        }

    }

    #endregion

    #region Rebuild Index Partition class
    /// <summary>
    /// Whether to rebuild a partition.
    /// </summary>
    public sealed class RebuildIXPartitions
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="_part"></param>
        public RebuildIXPartitions(int _part)
        {
            // Each new partition starts selected, so a freshly built list makes AllPartsSelected
            // true.
            PartNumber = _part;
            Selected = true;
        }

        /// <summary>
        /// Flag to create REBUILD INDEX PART statement for this partition.
        /// Default: true.
        /// </summary>
        public bool Selected
        {
            // Setting this to false on any entry makes the owning object's AllPartsSelected return
            // false.
            get;
            set;
        }

        /// <summary>
        /// Partition number.
        /// </summary>
        public int PartNumber
        {
            // Holds whatever number the constructor was given; no range is checked.
            get;
            set;
        }
    }

    #endregion
}
