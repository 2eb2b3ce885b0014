/*
 * Holds the settings a property grid shows for gathering statistics on one table, starting from
 * defaults such as the estimate percent text NULL, cascade on and no-invalidate on. The
 * constructor takes the table object and keeps its connection. The Partition property is picked
 * with an editor fed by TablePartitionsList, which builds a fresh partitions list under the
 * table's location each time it is read. PropertyFilter decides which properties appear: advanced
 * ones only once Advanced is set, and Partition and Granularity only if the table is also
 * partitioned. The equality operators compare the connection, the table and partition locations
 * and every option field, and Equals routes through them.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Common.Editors;
using Quest.Toad.Oracle.Trl;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Doe.Analyze {
    public sealed class AnalyzeTableProperties : GlobalizedObject {

        #region Private Data Members
        /// <summary>
        /// Taken from the table at construction; passed to each partitions list that
        /// TablePartitionsList builds, and compared by reference in the equality operator because
        /// the operands are interface-typed.
        /// </summary>
        private IConnection connection;
        /// <summary>
        /// Drives PropertyFilter: while false, every advanced option and the partition choice stay
        /// hidden from the grid.
        /// </summary>
        private bool advanced;
        /// <summary>
        /// Must not be null, since the constructor reads its Connection at once; once Advanced is
        /// set, PropertyFilter also needs it to be a TableTrl for the Partition and Granularity
        /// checks.
        /// </summary>
        private ITrl tableTrl;
        /// <summary>
        /// Stays null until a partition is picked in the grid, and it is only offered when Advanced
        /// is on and the table is partitioned.
        /// </summary>
        private ITrl partition;
        /// <summary>
        /// Holds the literal text NULL, not a null reference, so the grid shows that word and the
        /// equality operator compares it as text; the estimate-percent drop-down may replace it
        /// with 100 or the auto sample size constant.
        /// </summary>
        private string estimatePercent = "NULL";
        private bool blockSample;
        private string methodOptions = "FOR ALL COLUMNS SIZE AUTO";
        /// <summary>
        /// Starts at 0, the default for an int field; no range is checked when it is set.
        /// </summary>
        private int degree;
        /// <summary>
        /// Has no initializer, so it starts at the enum's zero value.
        /// </summary>
        private AnalyzePartitionedTableGranularityEnum granularity;
        /// <summary>
        /// Cascade and NoInvalidate both start true, and StatisticsType starts at Data; a freshly
        /// built sheet compares equal to another one for the same connection and table only while
        /// these defaults match.
        /// </summary>
        private bool cascade = true;
        private string statisticsTableOwner;
        private string statisticsTable;
        private string statisticsId;
        private bool noInvalidate = true;
        private AnalyzeStatisticsTypeEnum statisticsType = AnalyzeStatisticsTypeEnum.Data;
        #endregion

        #region Constructor
        /// <summary>
        /// A null tableTrl throws NullReferenceException here, because its Connection is read
        /// immediately.
        /// </summary>
        public AnalyzeTableProperties(ITrl tableTrl) {
            this.tableTrl = tableTrl;
            this.connection = tableTrl.Connection;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Browsable(false) keeps this out of the grid; the TrlEditor attribute on Partition names
        /// it as the source of partition choices.
        /// </summary>
        [Browsable(false)]
        public ITrl TablePartitionsList {
            // Builds a new list object on every read, with a location formed by appending
            // /TablePartitionsList to the table's location, so nothing is cached on this object.
            get { return new TablePartitionsListTrl(tableTrl.Location + "/TablePartitionsList", connection); }
        }
        [TrlEditor("TablePartitionsList"), Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("Partition"), GlobalizedCategory("Advanced")]
        [PropertyChange(true), PropertyOrder(4), GlobalizedDescription("Name of the partition.")]
        public ITrl Partition {
            get { return partition; }
            set { partition = value; }
        }
        /// <summary>
        /// Edited through the estimate-percent drop-down, which offers the current text, 100 and
        /// the auto sample size constant; any text is accepted, with no parsing or range check
        /// here.
        /// </summary>
        [Editor(typeof(AnalyzeTablePropertiesEstimatePercentFieldEditor), typeof(UITypeEditor))]
        [GlobalizedName("Estimate Percent"), GlobalizedCategory(" Options"), PropertyOrder(1), GlobalizedDescription("Percentage of rows to estimate (NULL means compute). The valid range is [0.000001,100]. Use the constant DBMS_STATS.AUTO_SAMPLE_SIZE to have Oracle determine the appropriate sample size for good statistics. This is the default. The default value can be changed using the SET_PARAM Procedure.")]
        public string EstimatePercent {
            get { return estimatePercent; }
            set { estimatePercent = value; }
        } 
        [GlobalizedName("Advanced Options"), GlobalizedCategory(" Options"), PropertyChange(true), PropertyOrder(2)]
        [GlobalizedDescription("Show advanced options.")]
        public bool Advanced {
            // Setting this changes what PropertyFilter returns for every advanced property and for
            // Partition and Granularity.
            get { return advanced; }
            set { advanced = value; }
        }
        [GlobalizedName("Block Sample"), GlobalizedCategory("Advanced")]
        [PropertyOrder(5), GlobalizedDescription("Whether or not to use random block sampling instead of random row sampling. Random block sampling is more efficient, but if the data is not randomly distributed on disk then the sample values may be somewhat correlated. Only pertinent when doing an estimate statistics.")]
        public bool BlockSample {
            get { return blockSample; }
            set { blockSample = value; }
        }
        [GlobalizedName("Method Options"), GlobalizedCategory("Advanced"), PropertyOrder(6)]
        [GlobalizedDescription("Accepts:\n        FOR ALL [INDEXED | HIDDEN] COLUMNS [size_clause]\n        FOR COLUMNS [size clause] column|attribute [size_clause] [,column|attribute [size_clause]...], where size_clause is defined as: size_clause := SIZE {integer | REPEAT | AUTO | SKEWONLY}\n        integer--Number of histogram buckets. Must be in the range [1,254].\n        REPEAT--Collects histograms only on the columns that already have histograms.\n        AUTO--Oracle determines the columns to collect histograms based on data distribution and the workload of the columns.\n        SKEWONLY--Oracle determines the columns to collect histograms based on the data distribution of the columns.\nThe default is FOR ALL COLUMNS SIZE AUTO.The default value can be changed using the SET_PARAM Procedure.")]
        public string MethodOptions {
            get { return methodOptions; }
            set { methodOptions = value; }
        }
        [GlobalizedName("Degree"), GlobalizedCategory("Advanced"), PropertyOrder(7)]
        [GlobalizedDescription("Degree of parallelism. The default for degree is NULL. The default value can be changed using the SET_PARAM Procedure NULL means use the table default value specified by the DEGREE clause in the CREATE TABLE or ALTER TABLE statement. Use the constant DBMS_STATS.DEFAULT_DEGREE to specify the default value based on the initialization parameters. The AUTO_DEGREE value determines the degree of parallelism automatically. This is either 1 (serial execution) or DEFAULT_DEGREE (the system default value based on number of CPUs and initialization parameters) according to size of the object.")]
        public int Degree {
            get { return degree; }
            set { degree = value; }
        }
        [GlobalizedName("Granularity"), GlobalizedCategory("Advanced"), PropertyOrder(8)]
        [GlobalizedDescription("Granularity of statistics to collect (only pertinent if the table is partitioned).\n        'ALL' - gathers all (subpartition, partition, and global) statistics\n        'AUTO'- determines the granularity based on the partitioning type, and collects the global, partition level and subpartition level statistics if the subpartitioning method is LIST, and the global and partition level only otherwise. This is the default value.\n        'DEFAULT' - gathers global and partition-level statistics. This option is obsolete, and while currently supported, it is included in the documentation for legacy reasons only. You should use the 'GLOBAL AND PARTITION' for this functionality. Note that the default value is now 'AUTO'.\n        'GLOBAL' - gathers global statistics\n        'GLOBAL AND PARTITION' - gathers the global and partition level statistics. No subpartition level statistics are gathered even if it is a composite partitioned object.\n        'PARTITION '- gathers partition-level statistics\n        'SUBPARTITION' - gathers subpartition-level statistics.")]
        public AnalyzePartitionedTableGranularityEnum Granularity {
            get { return granularity; }
            set { granularity = value; }
        }
        [GlobalizedName("Cascade"), GlobalizedCategory("Advanced"), PropertyOrder(9)]
        [GlobalizedDescription("Gather statistics on the indexes for this table. Index statistics gathering is not parallelized. Using this option is equivalent to running the GATHER_INDEX_STATS Procedure on each of the table's indexes. Use the constant DBMS_STATS.AUTO_CASCADE to have Oracle determine whether index statistics to be collected or not. This is the default. The default value can be changed using the SET_PARAM Procedure.")]
        public bool Cascade {
            get { return cascade; }
            set { cascade = value; }
        }
        [GlobalizedName("Statistics Table Owner"), GlobalizedCategory("Advanced"), PropertyOrder(10)]
        [GlobalizedDescription("The schema containing stattab (if different then ownname).")]
        public string StatisticsTableOwner {
            get { return statisticsTableOwner; }
            set { statisticsTableOwner = value; }
        }
        [GlobalizedName("Statistics Table"), GlobalizedCategory("Advanced"), PropertyOrder(11)]
        [GlobalizedDescription("The user stat table identifier describing where to save the current statistics.")]
        public string StatisticsTable {
            get { return statisticsTable; }
            set { statisticsTable = value; }
        }
        [GlobalizedName("Statistics Id"), GlobalizedCategory("Advanced"), PropertyOrder(12)]
        [GlobalizedDescription("The (optional) identifier to associate with these statistics within stattab.")]
        public string StatisticsId {
            get { return statisticsId; }
            set { statisticsId = value; }
        }
        [GlobalizedName("Do Not Invalidate"), GlobalizedCategory("Advanced"), PropertyOrder(13)]
        [GlobalizedDescription("If set to the default, does not invalidate the shared cursors dependent on the table. (The statements corresponding to those cursors are not recompiled until they are gone or invalidated.) Cannot be used with the cascade option because GATHER_INDEX_STATS does not support the cascade option. Use DBMS_STATS.AUTO_INVALIDATE. to have Oracle decide when to invalidate dependent cursors. This is the default. The default can be changed using the SET_PARAM Procedure.")]
        public bool NoInvalidate {
            get { return noInvalidate; }
            set { noInvalidate = value; }
        }
        [GlobalizedName("Statistics Type"), GlobalizedCategory("Advanced"), PropertyOrder(14)]
        [GlobalizedDescription("Gather data statistics, chache statistics, or both.")]
        public AnalyzeStatisticsTypeEnum StatisticsType {
            get { return statisticsType; }
            set { statisticsType = value; }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Called once per property descriptor, and returning false hides that property. With
        /// advanced false, Partition and Degree are hidden, while EstimatePercent and Advanced
        /// match no case and fall through to true. With advanced true on a non-partitioned table,
        /// Degree shows but Partition and Granularity stay hidden.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp) {
            switch (oProp.Name) {
                case "Partition":
                case "Granularity": {
                        // The && short-circuits, so the cast to TableTrl only runs once Advanced
                        // is on; a table object of any other type throws InvalidCastException at
                        // that point.
                        return advanced && ((Trl.Tables.TableTrl)tableTrl).Partitioned;
                    }
                case "BlockSample":
                case "MethodOptions":
                case "Degree":
                case "Cascade":
                case "StatisticsTableOwner":
                case "StatisticsTable":
                case "StatisticsId":
                case "NoInvalidate":
                case "StatisticsType": {
                        return advanced;
                    }
            }
            // Any name that is not listed above, such as EstimatePercent or Advanced, is always
            // shown.
            return true;
        }
        public static bool operator ==(AnalyzeTableProperties lhs, AnalyzeTableProperties rhs)
        {
            // Casting to object makes these reference comparisons and keeps them from recursing
            // into this operator; the same reference, including two nulls, is equal.
            if ((object)lhs == (object)rhs)
                return true; 
            // Exactly one null operand makes the pair unequal.
            if ((object)lhs == null || (object)rhs == null)
                return false;
            // The catch turns any exception from the comparison into "not equal". Partition is
            // null until one is chosen, and two sheets without a partition compare equal on it.
            try {
                // Every listed field must match: strings compare by value, the connection by
                // reference, and the table and partition by their Location values.
                return (lhs.connection == rhs.connection)
                    && (lhs.tableTrl.Location == rhs.tableTrl.Location) 
                    && (lhs.partition == null ? rhs.partition == null : (rhs.partition != null && lhs.partition.Location == rhs.partition.Location)) 
                    && (lhs.estimatePercent == rhs.estimatePercent)
                    && (lhs.blockSample == rhs.blockSample)
                    && (lhs.methodOptions == rhs.methodOptions) 
                    && (lhs.degree == rhs.degree) 
                    && (lhs.granularity == rhs.granularity)
                    && (lhs.cascade == rhs.cascade) 
                    && (lhs.statisticsTableOwner == rhs.statisticsTableOwner)
                    && (lhs.statisticsTable == rhs.statisticsTable)
                    && (lhs.statisticsId == rhs.statisticsId)
                    && (lhs.noInvalidate == rhs.noInvalidate)
                    && (lhs.statisticsType == rhs.statisticsType);
            }
            catch {
                return false;
            }
        }

        public static bool operator !=(AnalyzeTableProperties lhs, AnalyzeTableProperties rhs)
        {
            // Defined as the negation of ==, so it shares that operator's null handling, and a
            // comparison that throws counts as not equal here.
            return !(lhs == rhs);
        }

        /// <summary>
        /// Equals delegates to the == operator, so it inherits the same rules.
        /// </summary>
        public override bool Equals(object analyzeTableProperties)
        {
            // as yields null for a null argument or an object of another type, which returns false
            // before the operator runs; otherwise both operands are typed AnalyzeTableProperties,
            // so the == below is the overloaded operator rather than reference equality.
            AnalyzeTableProperties pdd = analyzeTableProperties as AnalyzeTableProperties;
            if (pdd == null) { return false; }			
            return (pdd == this);
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }
        #endregion
    }
}
