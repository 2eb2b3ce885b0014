using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Statistics
{
    /// <summary>
    /// StatisticsProperties
    /// </summary>
    public class StatisticsProperties : GlobalizedObject
    {
        /// <summary>
        /// Whatever was last assigned through TableTrl, whether or not it provides a column list.
        /// </summary>
        private ITrl _trl;
        /// <summary>
        /// Backs CurrentColumns, which the Columns editor offers as its choice list; rebuilt on
        /// every TableTrl assignment.
        /// </summary>
        private TrlCollection _columns;

        /// <summary>
        /// Gets or sets the table trl.
        /// </summary>
        /// <value>
        /// The table trl.
        /// </value>
        [Browsable(false)]
        public ITrl TableTrl
        {
            get => _trl;
            set
            {
                // Keep the raw value first so the getter returns exactly what was assigned, even
                // when no column list can be taken from it.
                _trl = value;
                if (value is ITrlColumnList trlColumnList)
                {
                    // Column list is read once here, so a later change to the table is not picked
                    // up until TableTrl is assigned again.
                    _columns = trlColumnList.GetColumnTrls();
                }
                else
                {
                    // Clear the list so CurrentColumns never shows the columns of an earlier table
                    // after a non-column source is assigned.
                    _columns = null;
                }
            }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [GlobalizedName("Name")]
        [GlobalizedCategory("General")]
        [PropertyOrder(1)]
        [GlobalizedDescription("Statistics' Name is allowed only if one table column is selected. If more than one column is selected, system name is used.")]
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the columns.
        /// </summary>
        /// <value>
        /// The columns.
        /// </value>
        [Editor(typeof(TrlCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TrlCollectionEditor(showReloadButton: true, selectColumnList: "CurrentColumns")]
        [GlobalizedName("Columns")]
        [GlobalizedCategory("General")]
        [PropertyChange(true)]
        [PropertyOrder(2)]
        [GlobalizedDescription("Columns on which the statistics will be applied. If more than one column is selected, user statistics' name is not allowed.")]
        public TrlCollection Columns { get; set; }

        /// <summary>
        /// Gets the current columns.
        /// </summary>
        /// <value>
        /// The current columns.
        /// </value>
        [Browsable(false)]
        public TrlCollection CurrentColumns => _columns;

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        /// <value>
        /// The type.
        /// </value>
        [GlobalizedName("Type")]
        [GlobalizedCategory("General")]
        [PropertyOrder(3)]
        [GlobalizedDescription("A data source can have only one data statistics object of a certain type: one of type HISTOGRAM,and one data statistics object of the type SIMPLE. If TYPE is not specified, both simple and histogram statistics will be created.")]
        [PropertyChange(true)]
        public TypeEnum Type { get; set; }

        /// <summary>
        /// Gets or sets the constraint.
        /// </summary>
        /// <value>
        /// The constraint.
        /// </value>
        [GlobalizedName("Constraint")]
        [GlobalizedCategory("General")]
        [PropertyChange(true)]
        [PropertyOrder(4)]
        [GlobalizedDescription("The mathematical constraint used to build a histogram. This parameter can only be specified when TYPE is HISTOGRAM.\nDefault: MAXDIFF for virtual tables and QOPTIMAL for other data sources.")]
        public ConstraintType Constraint { get; set; }

        /// <summary>
        /// Gets or sets the buckets type.
        /// </summary>
        /// <value>
        /// The buckets type.
        /// </value>
        [GlobalizedName("Buckets type")]
        [GlobalizedCategory("General")]
        [PropertyOrder(5)]
        [GlobalizedDescription("Specify if Buckets value is default or user defined.\nDefault: automatically determined by the histogram algorithm in use.")]
        [PropertyChange(true)]
        public DefaultUserEnum BucketsType { get; set; }

        /// <summary>
        /// Gets or sets the buckets.
        /// </summary>
        /// <value>
        /// The buckets.
        /// </value>
        [GlobalizedName("Buckets")]
        [GlobalizedCategory("General")]
        [PropertyOrder(6)]
        [GlobalizedDescription("The maximum number of data buckets to be used in the histogram. This parameter can only be specified when TYPE is HISTOGRAM.")]
        public uint Buckets { get; set; }

        /// <summary>
        /// Gets or sets the Q error.
        /// </summary>
        /// <value>
        /// The type of the Q error.
        /// </value>
        [GlobalizedName("Q error type")]
        [GlobalizedCategory("General")]
        [PropertyOrder(7)]
        [GlobalizedDescription("Specify if Q error value is default or user defined.\nDefault: automatically determined by the histogram build algorithm in use.")]
        [PropertyChange(true)]
        public DefaultUserEnum QErrorType { get; set; }

        /// <summary>
        /// Gets or sets the type of the Q.
        /// </summary>
        /// <value>
        /// The type of the Q.
        /// </value>
        [GlobalizedName("Q error")]
        [GlobalizedCategory("General")]
        [PropertyOrder(8)]
        [GlobalizedDescription("The Q error used to build the q-optimal histogram. This parameter can only be specified when TYPE is HISTOGRAM, and CONSTRAINT is QOPTIMAL")]
        public decimal QError { get; set; }

        /// <summary>
        /// Gets or sets the type of the Q theta.
        /// </summary>
        /// <value>
        /// The type of the Q theta.
        /// </value>
        [GlobalizedName("Q theta type")]
        [GlobalizedCategory("General")]
        [PropertyOrder(9)]
        [GlobalizedDescription("Specify if Q theta value is default or user defined.\nDefault: automatically determined by the histogram build algorithm in use.")]
        [PropertyChange(true)]
        public DefaultUserEnum QThetaType { get; set; }

        /// <summary>
        /// Gets or sets the q theta.
        /// </summary>
        /// <value>
        /// The q theta.
        /// </value>
        [GlobalizedName("Q theta")]
        [GlobalizedCategory("General")]
        [PropertyOrder(10)]
        [GlobalizedDescription("A lower-bound on the frequencies for which a q error constraint is applied when building a q-optimal histogram. This parameter can only be specified when TYPE is HISTOGRAM, and CONSTRAINT is QOPTIMAL.")]
        public uint QTheta { get; set; }

        /// <summary>
        /// Gets or sets the type of the memory.
        /// </summary>
        /// <value>
        /// The type of the memory.
        /// </value>
        [GlobalizedName("Memory percent type")]
        [GlobalizedCategory("General")]
        [PropertyOrder(11)]
        [GlobalizedDescription("Specify if Memory percent value is default or user defined.\nDefault: automatically determined by the histogram build algorithm in use.")]
        [PropertyChange(true)]
        public DefaultUserEnum MemoryPercentType { get; set; }

        /// <summary>
        /// Gets or sets the memory.
        /// </summary>
        /// <value>
        /// The memory.
        /// </value>
        [GlobalizedName("Memory percent")]
        [GlobalizedCategory("General")]
        [PropertyOrder(12)]
        [GlobalizedDescription("A data statistics object can use large amount of memory for some data sources. The MEMORY parameter can used to limit the amount of memory used for data statistics objects.")]
        public int MemoryPercent { get; set; }

        /// <summary>
        /// Gets or sets the type of the memory.
        /// </summary>
        /// <value>
        /// The type of the memory.
        /// </value>
        [GlobalizedName("Memory type")]
        [GlobalizedCategory("General")]
        [PropertyOrder(13)]
        [GlobalizedDescription("Specify if Memory percent value is default or user defined.\nDefault: automatically determined by the histogram build algorithm in use.")]
        [PropertyChange(true)]
        public DefaultUserEnum MemoryType { get; set; }

        /// <summary>
        /// Gets or sets the memory.
        /// </summary>
        /// <value>
        /// The memory.
        /// </value>
        [GlobalizedName("Memory")]
        [GlobalizedCategory("General")]
        [PropertyOrder(14)]
        [GlobalizedDescription("A data statistics object can use large amount of memory for some data sources. The MEMORY parameter can used to limit the amount of memory used for data statistics objects.")]
        public int Memory { get; set; }

        /// <summary>
        /// Gets or sets the persistent.
        /// </summary>
        /// <value>
        /// The persistent.
        /// </value>
        [GlobalizedName("Persistent")]
        [GlobalizedCategory("General")]
        [PropertyOrder(15)]
        [GlobalizedDescription("PERSISTENT can be specified only when TYPE is HISTOGRAM. It specifies if the histogram data will be persistent in a system table. The simple statistics are always persistent.")]
        public PersistentType Persistent { get; set; }

        /// <summary>
        /// Properties the filter.
        /// </summary>
        /// <param name="oProp">The o property.</param>
        /// <returns></returns>
        protected override bool PropertyFilter(PropertyDescriptor oProp)
        {
            // Decides per property whether the grid shows it; returning false hides the row, so
            // dependent values only appear once the setting they hang on allows them.
            switch (oProp.Name)
            {
                // A user name is offered only for exactly one column: null or empty Columns hides
                // it, as do two or more.
                case "Name":
                    return (Columns != null) && Columns.Count == 1;
                // These three depend only on the statistics type, so they show whenever Type is
                // HISTOGRAM regardless of other settings.
                case "Constraint":
                case "BucketsType":
                case "Persistent":
                    return Type == TypeEnum.HISTOGRAM;
                // Both conditions are needed: switching Type away from HISTOGRAM must hide Buckets
                // even if BucketsType is still UserDefined.
                case "Buckets":
                    return BucketsType == DefaultUserEnum.UserDefined
                           && Type == TypeEnum.HISTOGRAM;
                // The type selectors for Q error and Q theta need both HISTOGRAM and QOPTIMAL;
                // with any other constraint they stay hidden.
                case "QErrorType":
                case "QThetaType":
                    return Type == TypeEnum.HISTOGRAM
                            && Constraint == ConstraintType.QOPTIMAL;
                // Three-way condition: the value row appears only when its selector is UserDefined
                // and the selector itself would be visible.
                case "QError":
                    return QErrorType == DefaultUserEnum.UserDefined
                            && Type == TypeEnum.HISTOGRAM
                           && Constraint == ConstraintType.QOPTIMAL;
                // Same rule as QError: the selector must be UserDefined, Type HISTOGRAM and
                // Constraint QOPTIMAL.
                case "QTheta":
                    return QThetaType == DefaultUserEnum.UserDefined
                            && Type == TypeEnum.HISTOGRAM
                           && Constraint == ConstraintType.QOPTIMAL;
                // Unlike the histogram settings, the memory values do not depend on Type; only
                // their own selector controls them.
                case "MemoryPercent":
                    return MemoryPercentType == DefaultUserEnum.UserDefined;
                // Memory has its own selector, independent of MemoryPercentType, so both values
                // can be shown at once.
                case "Memory":
                    return  MemoryType == DefaultUserEnum.UserDefined;
                // Any property not listed falls back to the base filter, so new properties are not
                // hidden by this switch.
                default:
                    return base.PropertyFilter(oProp);
            }
        }
    }
}
