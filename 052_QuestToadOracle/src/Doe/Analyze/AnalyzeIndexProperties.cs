/*
 * Holds the options for gathering statistics on one index, which is identified by an ITrl whose
 * connection is captured at construction. The Advanced flag gates the advanced group in
 * PropertyFilter, and Partition and Granularity additionally need the index to report itself as
 * partitioned. TablePartitionsList builds the ITrl that the Partition editor names through its
 * TrlEditor argument. The equality operators compare the connection, the index and partition
 * locations, and every option field except Advanced.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using Quest.Toad.Db;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Trl.Indexes;
using Quest.Toad.Trl;

namespace Quest.Toad.Oracle.Doe.Analyze
{
    public sealed class AnalyzeIndexProperties : GlobalizedObject
    {
        /// <summary>
        /// Taken from the index ITrl in the constructor; it is reused for the partitions list and
        /// compared by reference in the equality operator.
        /// </summary>
        IConnection connection;
        bool advanced = false;

        ITrl indexTrl;
        ITrl partition;
        /// <summary>
        /// Kept as text rather than a number, so it can hold the word NULL (its starting value), a
        /// percentage or a named constant.
        /// </summary>
        string estimatePercent = "NULL";
        int degree;
        AnalyzePartitionedTableGranularityEnum granularity;
        string statisticsTableOwner;
        string statisticsTable;
        string statisticsId;
        /// <summary>
        /// Starts true, so a new instance has Do Not Invalidate switched on.
        /// </summary>
        bool noInvalidate = true;

        /// <summary>
        /// indexTrl must not be null, since its Connection is read here and its Location is read
        /// later. PropertyFilter casts it to IndexTrl, so another ITrl implementation throws
        /// InvalidCastException once Advanced is true.
        /// </summary>
        public AnalyzeIndexProperties(ITrl indexTrl)
        {
            this.indexTrl = indexTrl;
            this.connection = indexTrl.Connection;
        }

        [Editor(typeof(AnalyzeTablePropertiesEstimatePercentFieldEditor), typeof(UITypeEditor))]
        [GlobalizedName("Estimate Percent")]
        [GlobalizedCategory(" Options")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Percentage of rows to estimate (NULL means compute). The valid range is [0.000001,100].  Use the constant DBMS_STATS.AUTO_SAMPLE_SIZE to have Oracle determine the appropriate sample size for good statistics. This is the default. The default value can be changed using set_param procedure.")]
        public string EstimatePercent
        {
            get { return estimatePercent; }
            set { estimatePercent = value; }
        }

        [GlobalizedName("Advanced Options")]
        [GlobalizedCategory(" Options")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [GlobalizedDescription("Show advanced options.")]
        public bool Advanced { get { return advanced; } set { advanced = value; } }

        #region Advanced

        /// <summary>
        /// The TrlEditor argument matches the name of the TablePartitionsList property below.
        /// </summary>
        [TrlEditor("TablePartitionsList")]
        [Editor(typeof(TrlEditor), typeof(UITypeEditor))]
        [GlobalizedName("Partition")]
        [GlobalizedCategory("Advanced")]
        [PropertyChange(true)]
        [PropertyOrder(3)]
        [GlobalizedDescription("Name of the partition.")]
        public ITrl Partition
        {
            get { return partition; }
            set { partition = value; }
        }

        [GlobalizedName("Degree")]
        [GlobalizedCategory("Advanced")]
        [PropertyOrder(7)]
        [GlobalizedDescription("Degree of parallelism. The default for degree is NULL. The default value can be changed using the SET_PARAM Procedure NULL means use the table default value specified by the DEGREE clause in the CREATE TABLE or ALTER TABLE statement. Use the constant DBMS_STATS.DEFAULT_DEGREE to specify the default value based on the initialization parameters. The AUTO_DEGREE value determines the degree of parallelism automatically. This is either 1 (serial execution) or DEFAULT_DEGREE (the system default value based on number of CPUs and initialization parameters) according to size of the object.")]
        public int Degree
        {
            get { return degree; }
            set { degree = value; }
        }

        [GlobalizedName("Granularity")]
        [GlobalizedCategory("Advanced")]
        [PropertyOrder(8)]
        [GlobalizedDescription(
        "Granularity of statistics to collect (only pertinent if the table is partitioned).\n        'ALL' - gathers all (subpartition, partition, and global) statistics\n        'AUTO'- determines the granularity based on the partitioning type, and collects the global, partition level and subpartition level statistics if the subpartitioning method is LIST, and the global and partition level only otherwise. This is the default value.\n        'DEFAULT' - gathers global and partition-level statistics. This option is obsolete, and while currently supported, it is included in the documentation for legacy reasons only. You should use the 'GLOBAL AND PARTITION' for this functionality. Note that the default value is now 'AUTO'.\n        'GLOBAL' - gathers global statistics\n        'GLOBAL AND PARTITION' - gathers the global and partition level statistics. No subpartition level statistics are gathered even if it is a composite partitioned object.\n        'PARTITION '- gathers partition-level statistics\n        'SUBPARTITION' - gathers subpartition-level statistics.")]
        public AnalyzePartitionedTableGranularityEnum Granularity
        {
            get { return granularity; }
            set { granularity = value; }
        }

        [GlobalizedName("Statistics Table Owner")]
        [GlobalizedCategory("Advanced")]
        [PropertyOrder(10)]
        [GlobalizedDescription("The schema containing stattab (if different then ownname).")]
        public string StatisticsTableOwner
        {
            get { return statisticsTableOwner; }
            set { statisticsTableOwner = value; }
        }

        [GlobalizedName("Statistics Table")]
        [GlobalizedCategory("Advanced")]
        [PropertyOrder(11)]
        [GlobalizedDescription("The user stat table identifier describing where to save the current statistics.")]
        public string StatisticsTable
        {
            get { return statisticsTable; }
            set { statisticsTable = value; }
        }

        [GlobalizedName("Statistics Id")]
        [GlobalizedCategory("Advanced")]
        [PropertyOrder(12)]
        [GlobalizedDescription("The (optional) identifier to associate with these statistics within stattab.")]
        public string StatisticsId
        {
            get { return statisticsId; }
            set { statisticsId = value; }
        }

        [GlobalizedName("Do Not Invalidate")]
        [GlobalizedCategory("Advanced")]
        [PropertyOrder(13)]
        [GlobalizedDescription("If set to the default, does not invalidate the shared cursors dependent on the table. (The statements corresponding to those cursors are not recompiled until they are gone or invalidated.) Cannot be used with the cascade option because GATHER_INDEX_STATS does not support the cascade option. Use DBMS_STATS.AUTO_INVALIDATE. to have Oracle decide when to invalidate dependent cursors. This is the default. The default can be changed using the SET_PARAM Procedure.")]
        public bool NoInvalidate
        {
            get { return noInvalidate; }
            set { noInvalidate = value; }
        }
        #endregion

        /// <summary>
        /// Browsable(false) keeps this helper out of the property grid.
        /// </summary>
        [Browsable(false)]
        public ITrl TablePartitionsList
        {
            // Each read builds a new object; for an index at location L it points to L +
            // "/TablePartitionsList" on the same connection.
            get { return new Oracle.Trl.TablePartitionsListTrl(indexTrl.Location + "/TablePartitionsList", connection); }
        }

        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            switch (oProp.Name)
            {
                case "Partition":
                case "Granularity":
                    // The && short-circuits, so the cast and the Partitioned check run only when
                    // Advanced is true.
                    return advanced && ((IndexTrl)this.indexTrl).Partitioned;
                case "Degree":
                case "StatisticsTableOwner":
                case "StatisticsTable":
                case "StatisticsId":
                case "NoInvalidate":
                    return advanced;
            }
            // EstimatePercent and Advanced fall through here and always pass.
            return true;
        }

        public static bool operator ==(AnalyzeIndexProperties lhs, AnalyzeIndexProperties rhs)
        {
            // Also covers the case where both sides are null, which compare equal.
            if (object.ReferenceEquals(lhs, rhs))
            {
                return true;
            }

            // Casting to object makes these reference checks, so this operator does not call
            // itself recursively.
            if (((object)lhs == null) || ((object)rhs == null))
            {
                return false;
            }
            try
            {
                // Interface-typed connections compare by reference and strings compare by value.
                // Partitions match when both are null or both have the same Location; when exactly
                // one side is null the pair is unequal. Advanced is not compared, so two instances
                // that differ only in that flag are equal.
                return lhs.connection == rhs.connection
                    && lhs.indexTrl.Location == rhs.indexTrl.Location
                    && (lhs.partition == null ? rhs.partition == null
                        : rhs.partition != null && lhs.partition.Location == rhs.partition.Location)
                    && lhs.estimatePercent == rhs.estimatePercent
                    && lhs.degree == rhs.degree
                    && lhs.granularity == rhs.granularity
                    && lhs.statisticsTableOwner == rhs.statisticsTableOwner
                    && lhs.statisticsTable == rhs.statisticsTable
                    && lhs.statisticsId == rhs.statisticsId
                    && lhs.noInvalidate == rhs.noInvalidate;
            }
            catch (Exception)
            {
                // Anything that throws inside the comparison makes the pair compare unequal.
                return false;
            }
        }

        /// <summary>
        /// Defined through == so that the two operators always give opposite results.
        /// </summary>
        public static bool operator !=(AnalyzeIndexProperties lhs, AnalyzeIndexProperties rhs)
        {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Routes object equality through the == operator above.
        /// </summary>
        public override bool Equals(object analyzeIndexProperties)
        {
            // The as cast yields null both for a null argument and for an object of any other
            // type, and both cases return false.
            AnalyzeIndexProperties lhs = analyzeIndexProperties as AnalyzeIndexProperties;
            if (lhs == null)
            {
                return false;
            }
            return lhs == this;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

    }
}
