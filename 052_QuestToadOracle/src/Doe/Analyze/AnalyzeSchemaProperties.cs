/*
 * Holds the editable options for gathering statistics on one schema; the property grid shows them
 * and the script generator compares them by value. The constructor captures the schema Trl and its
 * connection, and the field initializers form the default state that a freshly built instance is
 * compared against. The Advanced flag decides, through PropertyFilter, whether the
 * advanced-category properties are visible. The equality operators compare the connection, schema
 * location and every option field, and Equals delegates to them.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Design;

using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Db;
using Quest.Toad.Oracle.Trl.Tables;
using Quest.Toad.Trl;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Analyze {
    public sealed class AnalyzeSchemaProperties : GlobalizedObject {
        /// <summary>
        /// Taken from the schema in the constructor and compared by reference in operator ==, so
        /// instances on different connections are never equal.
        /// </summary>
        IConnection connection;
        bool advanced;
        ITrl schema;

        /// <summary>
        /// A null schema throws here when its Connection is read.
        /// </summary>
        public AnalyzeSchemaProperties(ITrl schema) {
            this.schema = schema;
            connection = schema.Connection;
        }

        /// <summary>
        /// Kept as text so values such as NULL or a constant name can be entered; GetSchemaScript
        /// writes it unquoted, and it is emitted only when it no longer equals "NULL".
        /// </summary>
        [Editor(typeof(AnalyzeTablePropertiesEstimatePercentFieldEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [GlobalizedNameAttribute("Estimate Percent")]
        [GlobalizedCategoryAttribute(" Options")]
        [PropertyOrder(1)]
        [GlobalizedDescriptionAttribute("Percentage of rows to estimate (NULL means compute). The valid range is [0.000001,100].  Use the constant DBMS_STATS.AUTO_SAMPLE_SIZE to have Oracle determine the appropriate sample size for good statistics. This is the default. The default value can be changed using set_param procedure.")]
        public string EstimatePercent {
            get { return estimatePercent; }
            set { estimatePercent = value; }
        }
        string estimatePercent = "NULL";

        [GlobalizedNameAttribute("Advanced Options")]
        [GlobalizedCategoryAttribute(" Options")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [GlobalizedDescriptionAttribute("Show advanced options.")]
        public bool Advanced {
            // Not part of equality, so toggling it alone leaves an instance equal to the defaults
            // and adds nothing to the script.
            get { return advanced; }
            set { advanced = value; }
        }

        
        [GlobalizedNameAttribute("Block Sample")]
        [GlobalizedCategoryAttribute("Advanced")]
        [PropertyOrder(5)]
        [GlobalizedDescriptionAttribute("Whether or not to use random block sampling instead of random row sampling. Random block sampling is more efficient, but if the data is not randomly distributed on disk then the sample values may be somewhat correlated. Only pertinent when doing an estimate statistics.")] 
		public bool BlockSample {
            get { return blockSample; }
            set { blockSample = value; }
        }
        /// <summary>
        /// Starts false, so block_sample is emitted only after it is switched on.
        /// </summary>
        bool blockSample;

        [GlobalizedNameAttribute("Method Options")]
        [GlobalizedCategoryAttribute("Advanced")]
        [PropertyOrder(6)]
        [GlobalizedDescriptionAttribute(@"Accepts:
        FOR ALL [INDEXED | HIDDEN] COLUMNS [size_clause]
        FOR COLUMNS [size clause] column|attribute [size_clause] [,column|attribute [size_clause]...], where size_clause is defined as: size_clause := SIZE {integer | REPEAT | AUTO | SKEWONLY}
        integer--Number of histogram buckets. Must be in the range [1,254].
        REPEAT--Collects histograms only on the columns that already have histograms.
        AUTO--Oracle determines the columns to collect histograms based on data distribution and the workload of the columns.
        SKEWONLY--Oracle determines the columns to collect histograms based on the data distribution of the columns.
The default is FOR ALL COLUMNS SIZE AUTO.The default value can be changed using the SET_PARAM Procedure.")]
        public string MethodOptions {
            get { return methodOptions; }
            set { methodOptions = value; }
        }
        /// <summary>
        /// This default is the comparison baseline. The string comparison is exact, so even a
        /// change of case or spacing makes method_opt appear in the script.
        /// </summary>
        string methodOptions = "FOR ALL COLUMNS SIZE AUTO";

        [GlobalizedNameAttribute("Degree")]
        [GlobalizedCategoryAttribute("Advanced")]
        [PropertyOrder(7)]
        [GlobalizedDescriptionAttribute("Degree of parallelism. The default for degree is NULL. The default value can be changed using the SET_PARAM Procedure NULL means use the table default value specified by the DEGREE clause in the CREATE TABLE or ALTER TABLE statement. Use the constant DBMS_STATS.DEFAULT_DEGREE to specify the default value based on the initialization parameters. The AUTO_DEGREE value determines the degree of parallelism automatically. This is either 1 (serial execution) or DEFAULT_DEGREE (the system default value based on number of CPUs and initialization parameters) according to size of the object.")]
        public int Degree {
            get { return degree; }
            set { degree = value; }
        }
        /// <summary>
        /// Starts at 0; any other value makes the generator emit a degree parameter.
        /// </summary>
        int degree;

        [GlobalizedNameAttribute("Granularity")]
        [GlobalizedCategoryAttribute("Advanced")]
        [PropertyOrder(8)]
        [GlobalizedDescriptionAttribute("Granularity of statistics to collect (only pertinent if the table is partitioned).\n        'ALL' - gathers all (subpartition, partition, and global) statistics\n        'AUTO'- determines the granularity based on the partitioning type, and collects the global, partition level and subpartition level statistics if the subpartitioning method is LIST, and the global and partition level only otherwise. This is the default value.\n        'DEFAULT' - gathers global and partition-level statistics. This option is obsolete, and while currently supported, it is included in the documentation for legacy reasons only. You should use the 'GLOBAL AND PARTITION' for this functionality. Note that the default value is now 'AUTO'.\n        'GLOBAL' - gathers global statistics\n        'GLOBAL AND PARTITION' - gathers the global and partition level statistics. No subpartition level statistics are gathered even if it is a composite partitioned object.\n        'PARTITION '- gathers partition-level statistics\n        'SUBPARTITION' - gathers subpartition-level statistics.")]
        public AnalyzePartitionedTableGranularityEnum Granularity {
            get { return granularity; }
            set { granularity = value; }
        }
        /// <summary>
        /// Starts at the enum's zero value, which is the value a fresh default instance is compared
        /// with.
        /// </summary>
        AnalyzePartitionedTableGranularityEnum granularity;

        [GlobalizedNameAttribute("Cascade")]
        [GlobalizedCategoryAttribute("Advanced")]
        [PropertyOrder(9)]
        [GlobalizedDescriptionAttribute("Gather statistics on the indexes for this table. Index statistics gathering is not parallelized. Using this option is equivalent to running the GATHER_INDEX_STATS Procedure on each of the table's indexes. Use the constant DBMS_STATS.AUTO_CASCADE to have Oracle determine whether index statistics to be collected or not. This is the default. The default value can be changed using the SET_PARAM Procedure.")]
        public bool Cascade {
            get { return cascade; }
            set { cascade = value; }
        }
        /// <summary>
        /// Defaults to true, so cascade is emitted only when it is turned off.
        /// </summary>
        bool cascade = true;

        /// <summary>
        /// Hides the five advanced properties while Advanced is false; every other property,
        /// including Advanced itself, is always shown.
        /// </summary>
        protected override bool PropertyFilter(PropertyDescriptor oProp) {
            switch (oProp.Name) {
                case "BlockSample":
                case "MethodOptions":
                case "Degree":
                case "Granularity":
                case "Cascade":
                    return advanced;
            }
            return true;
        }

        /// <summary>
        /// Two nulls or the same reference are equal, and exactly one null is not. Otherwise the
        /// connection reference, schema Location and all option fields must match, and any
        /// exception during the comparison counts as not equal.
        /// </summary>
        public static bool operator ==(AnalyzeSchemaProperties lhs, AnalyzeSchemaProperties rhs) {
            if (Object.ReferenceEquals(lhs, rhs)) {
                return true;
            }
            if (((object)lhs == null) || ((object)rhs == null)) {
                return false;
            }
            
            try {
                return (lhs.connection == rhs.connection) &&
                    lhs.schema.Location == rhs.schema.Location &&
                    lhs.estimatePercent == rhs.estimatePercent &&
                    lhs.blockSample == rhs.blockSample &&
                    lhs.methodOptions == rhs.methodOptions &&
                    lhs.degree == rhs.degree &&
                    lhs.granularity == rhs.granularity &&
                    lhs.cascade == rhs.cascade;
            }
            catch {
                return false;
            }
        }

        public static bool operator !=(AnalyzeSchemaProperties lhs, AnalyzeSchemaProperties rhs) {
            return !(lhs == rhs);
        }

        /// <summary>
        /// Returns false for null or an object of another type; otherwise it uses the overloaded
        /// operator.
        /// </summary>
        public override bool Equals(object AnalyzeSchemaProperties) {
            AnalyzeSchemaProperties aa = AnalyzeSchemaProperties as AnalyzeSchemaProperties;
            if (aa == (AnalyzeSchemaProperties)null) {
                return false;
            }
            return aa == this;
        }

        public override int GetHashCode() {
            return base.GetHashCode();
        }
    }
}
