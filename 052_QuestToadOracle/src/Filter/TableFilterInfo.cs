/*
 * Describes a filter over Oracle table properties for building SQL conditions. Each public
 * property carries attributes that link it to a column (string columns also give a LOWER(...)
 * form) and to a display name and category, for code that reads those attributes. Numeric, string
 * and date conditions are held as mutable sub-filter objects, and the yes/no-style columns are
 * small flag enums whose non-zero members carry SQL literals. The copy constructor, Clone and
 * Equals all walk the same set of fields, and GetColumnName supplies the table-name column,
 * following the CaseSensitive setting.
 */
using System;

using Quest.Toad;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Filter
{
    /// <summary>
    /// Sealed and serializable; besides the default and copy constructors it has the
    /// (SerializationInfo, StreamingContext) constructor used when it is deserialized.
    /// </summary>
    [Serializable]
    public sealed class TableFilterInfo : SqlFilterInfo
    {
        /// <summary>
        /// Each enum follows one pattern: Any is 0 and has no SqlLiteral, while No (1) and Yes (2)
        /// are separate bits carrying the quoted value matched in the column, so with Flags a value
        /// of No | Yes is 3.
        /// </summary>
        [Serializable]
        [Flags]
        public enum PartitionedEnum { [GlobalizedName("Any")] Any = 0, [SqlLiteral("'NO'")][GlobalizedName("No")] No = 1, [SqlLiteral("'YES'")][GlobalizedName("Yes")] Yes = 2 }
        /// <summary>
        /// Unlike the yes/no enums, the literals here are the IOT_TYPE values 'IOT' and
        /// 'IOT_OVERFLOW'.
        /// </summary>
        [Serializable]
        [Flags]
        public enum IotTypeEnum { [GlobalizedName("Any")] Any = 0, [SqlLiteral("'IOT'")][GlobalizedName("IOT")] Iot = 1, [SqlLiteral("'IOT_OVERFLOW'")][GlobalizedName("IOT Overflow")] IotOverflow = 2 }
        /// <summary>
        /// Temporary matches single-letter literals 'N' and 'Y', not 'NO' and 'YES' as in
        /// Partitioned.
        /// </summary>
        [Serializable]
        [Flags]
        public enum TemporaryEnum { [GlobalizedName("Any")] Any = 0, [SqlLiteral("'N'")][GlobalizedName("No")] No = 1, [SqlLiteral("'Y'")][GlobalizedName("Yes")] Yes = 2 }
        /// <summary>
        /// Like TemporaryEnum, Secondary matches 'N' and 'Y'.
        /// </summary>
        [Serializable]
        [Flags]
        public enum SecondaryEnum { [GlobalizedName("Any")] Any = 0, [SqlLiteral("'N'")][GlobalizedName("No")] No = 1, [SqlLiteral("'Y'")][GlobalizedName("Yes")] Yes = 2 }
        [Serializable]
        [Flags]
        public enum NestedEnum { [GlobalizedName("Any")] Any = 0, [SqlLiteral("'NO'")][GlobalizedName("No")] No = 1, [SqlLiteral("'YES'")][GlobalizedName("Yes")] Yes = 2 }
        /// <summary>
        /// Row movement matches 'DISABLED' and 'ENABLED' instead of yes/no literals.
        /// </summary>
        [Serializable]
        [Flags]
        public enum RowMovementEnum { [GlobalizedName("Any")] Any = 0, [SqlLiteral("'DISABLED'")][GlobalizedName("Disabled")] Disabled = 1, [SqlLiteral("'ENABLED'")][GlobalizedName("Enabled")] Enabled = 2 }
        [Serializable]
        [Flags]
        public enum GlobalStatsEnum { [GlobalizedName("Any")] Any = 0, [SqlLiteral("'NO'")][GlobalizedName("No")] No = 1, [SqlLiteral("'YES'")][GlobalizedName("Yes")] Yes = 2 }
        [Serializable]
        [Flags]
        public enum UserStatsEnum { [GlobalizedName("Any")] Any = 0, [SqlLiteral("'NO'")][GlobalizedName("No")] No = 1, [SqlLiteral("'YES'")][GlobalizedName("Yes")] Yes = 2 }

        /// <summary>
        /// Every sub-filter field is created by its initializer, so a new instance never has null
        /// sub-filters; callers change them through the returned object, since their properties
        /// have no setter.
        /// </summary>
        private StringFilterInfo tablespaceName = new StringFilterInfo();
        private StringFilterInfo clusterName = new StringFilterInfo();
        private StringFilterInfo iotName = new StringFilterInfo();
        private NumberFilterInfo pctFree = new NumberFilterInfo();
        private NumberFilterInfo pctUsed = new NumberFilterInfo();
        private NumberFilterInfo iniTrans = new NumberFilterInfo();
        private NumberFilterInfo maxTrans = new NumberFilterInfo();
        private NumberFilterInfo initialExtent = new NumberFilterInfo();
        private NumberFilterInfo nextExtent = new NumberFilterInfo();
        private NumberFilterInfo minExtents = new NumberFilterInfo();
        private NumberFilterInfo maxExtents = new NumberFilterInfo();
        private NumberFilterInfo pctIncrease = new NumberFilterInfo();
        private StringFilterInfo logging = new StringFilterInfo();
        private StringFilterInfo backedUp = new StringFilterInfo();
        private NumberFilterInfo numRows = new NumberFilterInfo();
        private NumberFilterInfo blocks = new NumberFilterInfo();
        private NumberFilterInfo emptyBlocks = new NumberFilterInfo();
        private NumberFilterInfo avgSpace = new NumberFilterInfo();
        private NumberFilterInfo chainCnt = new NumberFilterInfo();
        private NumberFilterInfo avgRowLen = new NumberFilterInfo();
        private DateTimeFilterInfo lastAnalyzed = new DateTimeFilterInfo();
        /// <summary>
        /// new PartitionedEnum() is the zero value, so each enum field starts as Any.
        /// </summary>
        private PartitionedEnum partitioned = new PartitionedEnum();
        private IotTypeEnum iotType = new IotTypeEnum();
        private TemporaryEnum temporary = new TemporaryEnum();
        private SecondaryEnum secondary = new SecondaryEnum();
        private NestedEnum nested = new NestedEnum();
        private StringFilterInfo bufferPool = new StringFilterInfo();
        private RowMovementEnum rowMovement = new RowMovementEnum();
        private GlobalStatsEnum globalStats = new GlobalStatsEnum();
        private UserStatsEnum userStats = new UserStatsEnum();
        private StringFilterInfo clusterOwner = new StringFilterInfo();

        /// <summary>
        /// String columns give a second LOWER(...) expression next to the plain column name;
        /// numeric and date columns give only the column name.
        /// </summary>
        [SqlFilterColumn("TABLESPACE_NAME", "LOWER(TABLESPACE_NAME)")]
        [GlobalizedName("Tablespace Name")]
        [GlobalizedCategory("Layout")]
        public StringFilterInfo TablespaceName { get { return tablespaceName; } }

        [SqlFilterColumn("CLUSTER_NAME", "LOWER(CLUSTER_NAME)")]
        [GlobalizedName("Cluster Name")]
        [GlobalizedCategory("Layout")]
        public StringFilterInfo ClusterName { get { return clusterName; } }

        [SqlFilterColumn("IOT_NAME", "LOWER(IOT_NAME)")]
        [GlobalizedName("IOT Name")]
        [GlobalizedCategory("Layout")]
        public StringFilterInfo IotName { get { return iotName; } }

        [SqlFilterColumn("PCT_FREE")]
        [GlobalizedName("PCT Free")]
        [GlobalizedCategory("Storage")]
        public NumberFilterInfo PctFree { get { return pctFree; } }

        [SqlFilterColumn("PCT_USED")]
        [GlobalizedName("PCT Used")]
        [GlobalizedCategory("Storage")]
        public NumberFilterInfo PctUsed { get { return pctUsed; } }

        [SqlFilterColumn("INI_TRANS")]
        [GlobalizedName("Ini Trans")]
        [GlobalizedCategory("Storage")]
        public NumberFilterInfo IniTrans { get { return iniTrans; } }

        [SqlFilterColumn("MAX_TRANS")]
        [GlobalizedName("Max Trans")]
        [GlobalizedCategory("Storage")]
        public NumberFilterInfo MaxTrans { get { return maxTrans; } }

        [SqlFilterColumn("INITIAL_EXTENT")]
        [GlobalizedName("Initial Extent")]
        [GlobalizedCategory("Storage")]
        public NumberFilterInfo InitialExtent { get { return initialExtent; } }

        [SqlFilterColumn("NEXT_EXTENT")]
        [GlobalizedName("Next Extent")]
        [GlobalizedCategory("Storage")]
        public NumberFilterInfo NextExtent { get { return nextExtent; } }

        [SqlFilterColumn("MIN_EXTENTS")]
        [GlobalizedName("Min Extents")]
        [GlobalizedCategory("Storage")]
        public NumberFilterInfo MinExtents { get { return minExtents; } }

        [SqlFilterColumn("MAX_EXTENTS")]
        [GlobalizedName("Max Extents")]
        [GlobalizedCategory("Storage")]
        public NumberFilterInfo MaxExtents { get { return maxExtents; } }

        [SqlFilterColumn("PCT_INCREASE")]
        [GlobalizedName("PCT Increase")]
        [GlobalizedCategory("Storage")]
        public NumberFilterInfo PctIncrease { get { return pctIncrease; } }

        [SqlFilterColumn("LOGGING", "LOWER(LOGGING)")]
        [GlobalizedName("Logging")]
        [GlobalizedCategory("Archive")]
        public StringFilterInfo Logging { get { return logging; } }

        [SqlFilterColumn("BACKED_UP", "LOWER(BACKED_UP)")]
        [GlobalizedName("Backed Up")]
        [GlobalizedCategory("Archive")]
        public StringFilterInfo BackedUp { get { return backedUp; } }

        [SqlFilterColumn("NUM_ROWS")]
        [GlobalizedName("Num Rows")]
        [GlobalizedCategory("Statistics")]
        public NumberFilterInfo NumRows { get { return numRows; } }

        [SqlFilterColumn("BLOCKS")]
        [GlobalizedName("Blocks")]
        [GlobalizedCategory("Statistics")]
        public NumberFilterInfo Blocks { get { return blocks; } }

        [SqlFilterColumn("EMPTY_BLOCKS")]
        [GlobalizedName("Empty Blocks")]
        [GlobalizedCategory("Statistics")]
        public NumberFilterInfo EmptyBlocks { get { return emptyBlocks; } }

        [SqlFilterColumn("AVG_SPACE")]
        [GlobalizedName("Avg Space")]
        [GlobalizedCategory("Statistics")]
        public NumberFilterInfo AvgSpace { get { return avgSpace; } }

        [SqlFilterColumn("CHAIN_CNT")]
        [GlobalizedName("Chain Count")]
        [GlobalizedCategory("Statistics")]
        public NumberFilterInfo ChainCnt { get { return chainCnt; } }

        [SqlFilterColumn("AVG_ROW_LEN")]
        [GlobalizedName("Avg Row Len")]
        [GlobalizedCategory("Statistics")]
        public NumberFilterInfo AvgRowLen { get { return avgRowLen; } }

        [SqlFilterColumn("LAST_ANALYZED")]
        [GlobalizedName("Last Analyzed")]
        [GlobalizedCategory("Statistics")]
        public DateTimeFilterInfo LastAnalyzed { get { return lastAnalyzed; } }

        /// <summary>
        /// Enum-valued properties are the only ones with setters, because an enum is a value and
        /// cannot be changed in place like a sub-filter.
        /// </summary>
        [SqlFilterColumn("PARTITIONED")]
        [GlobalizedName("Partitioned")]
        [GlobalizedCategory("Layout")]
        public PartitionedEnum Partitioned { get { return partitioned; } set { partitioned = value; } }

        [SqlFilterColumn("IOT_TYPE")]
        [GlobalizedName("Iot Type")]
        [GlobalizedCategory("Layout")]
        public IotTypeEnum IotType { get { return iotType; } set { iotType = value; } }

        [SqlFilterColumn("TEMPORARY")]
        [GlobalizedName("Temporary")]
        [GlobalizedCategory("Storage")]
        public TemporaryEnum Temporary { get { return temporary; } set { temporary = value; } }

        [SqlFilterColumn("SECONDARY")]
        [GlobalizedName("Secondary")]
        [GlobalizedCategory("Layout")]
        public SecondaryEnum Secondary { get { return secondary; } set { secondary = value; } }

        [SqlFilterColumn("NESTED")]
        [GlobalizedName("Nested")]
        [GlobalizedCategory("Layout")]
        public NestedEnum Nested { get { return nested; } set { nested = value; } }

        [SqlFilterColumn("BUFFER_POOL", "LOWER(BUFFER_POOL)")]
        [GlobalizedName("Buffer Pool")]
        [GlobalizedCategory("Layout")]
        public StringFilterInfo BufferPool { get { return bufferPool; } }

        [SqlFilterColumn("ROW_MOVEMENT")]
        [GlobalizedName("Row Movement")]
        [GlobalizedCategory("Layout")]
        public RowMovementEnum RowMovement { get { return rowMovement; } set { rowMovement = value; } }

        [SqlFilterColumn("GLOBAL_STATS")]
        [GlobalizedName("Global Stats")]
        [GlobalizedCategory("Statistics")]
        public GlobalStatsEnum GlobalStats { get { return globalStats; } set { globalStats = value; } }

        [SqlFilterColumn("USER_STATS")]
        [GlobalizedName("User Stats")]
        [GlobalizedCategory("Statistics")]
        public UserStatsEnum UserStats { get { return userStats; } set { userStats = value; } }

        [SqlFilterColumn("CLUSTER_OWNER", "LOWER(CLUSTER_OWNER)")]
        [GlobalizedName("Cluster Owner")]
        [GlobalizedCategory("Layout")]
        public StringFilterInfo ClusterOwner { get { return clusterOwner; } }

        /// <summary>
        /// All state comes from the field initializers, so an empty body leaves every sub-filter
        /// new and every enum at Any.
        /// </summary>
        public TableFilterInfo()
        {
        }

        /// <summary>
        /// Builds an independent copy: each sub-filter is cloned so that editing the copy's
        /// sub-filters leaves the source unchanged. A field added to this class must be copied here
        /// and compared in Equals as well.
        /// </summary>
        public TableFilterInfo(TableFilterInfo copy)
            : base(copy)
        {
            this.tablespaceName = (StringFilterInfo) copy.tablespaceName.Clone();
            this.clusterName = (StringFilterInfo) copy.clusterName.Clone();
            this.iotName = (StringFilterInfo) copy.iotName.Clone();
            this.pctFree = (NumberFilterInfo) copy.pctFree.Clone();
            this.pctUsed = (NumberFilterInfo) copy.pctUsed.Clone();
            this.iniTrans = (NumberFilterInfo) copy.iniTrans.Clone();
            this.maxTrans = (NumberFilterInfo) copy.maxTrans.Clone();
            this.initialExtent = (NumberFilterInfo) copy.initialExtent.Clone();
            this.nextExtent = (NumberFilterInfo) copy.nextExtent.Clone();
            this.minExtents = (NumberFilterInfo) copy.minExtents.Clone();
            this.maxExtents = (NumberFilterInfo) copy.maxExtents.Clone();
            this.pctIncrease = (NumberFilterInfo) copy.pctIncrease.Clone();
            this.logging = (StringFilterInfo) copy.logging.Clone();
            this.backedUp = (StringFilterInfo) copy.backedUp.Clone();
            this.numRows = (NumberFilterInfo) copy.numRows.Clone();
            this.blocks = (NumberFilterInfo) copy.blocks.Clone();
            this.emptyBlocks = (NumberFilterInfo) copy.emptyBlocks.Clone();
            this.avgSpace = (NumberFilterInfo) copy.avgSpace.Clone();
            this.chainCnt = (NumberFilterInfo) copy.chainCnt.Clone();
            this.avgRowLen = (NumberFilterInfo) copy.avgRowLen.Clone();
            this.lastAnalyzed = (DateTimeFilterInfo) copy.lastAnalyzed.Clone();
            // Enum fields are value types, so plain assignment already gives the copy its own
            // value.
            this.partitioned = copy.partitioned;
            this.iotType = copy.iotType;
            this.temporary = copy.temporary;
            this.secondary = copy.secondary;
            this.nested = copy.nested;
            this.bufferPool = (StringFilterInfo) copy.bufferPool.Clone();
            this.rowMovement = copy.rowMovement;
            this.globalStats = copy.globalStats;
            this.userStats = copy.userStats;
            this.clusterOwner = (StringFilterInfo) copy.clusterOwner.Clone();
        }

        /// <summary>
        /// Field initializers run before this body, so the deserializer starts from an instance
        /// with fresh sub-filters and enums at Any; this constructor chains to the parameterless
        /// base constructor rather than the copy one.
        /// </summary>
        public TableFilterInfo(System.Runtime.Serialization.SerializationInfo sinfo, System.Runtime.Serialization.StreamingContext sc)
        {
            Settings.ModuleSettings.CustomDeserializer(this, sinfo, sc);
        }

        /// <summary>
        /// Clone the object.
        /// </summary>
        public override object Clone()
        {
            // Uses the copy constructor, so the clone has its own sub-filter objects rather than
            // shared ones.
            return new TableFilterInfo(this);
        }

        /// <summary>
        /// Returns a hashcode.
        /// </summary>
        public override int GetHashCode()
        {
            // The hash comes from the base class alone, so instances that differ only in these
            // table fields hash alike.
            return base.GetHashCode();
        }

        /// <summary>
        /// Compares the object with the current object.
        /// </summary>
        /// <returns>True if they are equal.</returns>
        public override bool Equals(object obj)
        {
            // Check the base class.
            if (!base.Equals(obj))
                return false;

            // as yields null when obj is some other type, and the null check below then makes
            // Equals return false.
            TableFilterInfo other = obj as TableFilterInfo;
            // The && chain stops at the first field that differs; sub-filters are compared through
            // their own Equals and enum fields by value, so for example Partitioned Yes and
            // Partitioned No | Yes are unequal.
            return other != null
                && (this.tablespaceName.Equals(other.tablespaceName)
                && this.clusterName.Equals(other.clusterName)
                && this.iotName.Equals(other.iotName)
                && this.pctFree.Equals(other.pctFree)
                && this.pctUsed.Equals(other.pctUsed)
                && this.iniTrans.Equals(other.iniTrans)
                && this.maxTrans.Equals(other.maxTrans)
                && this.initialExtent.Equals(other.initialExtent)
                && this.nextExtent.Equals(other.nextExtent)
                && this.minExtents.Equals(other.minExtents)
                && this.maxExtents.Equals(other.maxExtents)
                && this.pctIncrease.Equals(other.pctIncrease)
                && this.logging.Equals(other.logging)
                && this.backedUp.Equals(other.backedUp)
                && this.numRows.Equals(other.numRows)
                && this.blocks.Equals(other.blocks)
                && this.emptyBlocks.Equals(other.emptyBlocks)
                && this.avgSpace.Equals(other.avgSpace)
                && this.chainCnt.Equals(other.chainCnt)
                && this.avgRowLen.Equals(other.avgRowLen)
                && this.lastAnalyzed.Equals(other.lastAnalyzed)
                && this.partitioned.Equals(other.partitioned)
                && this.iotType.Equals(other.iotType)
                && this.temporary.Equals(other.temporary)
                && this.secondary.Equals(other.secondary)
                && this.nested.Equals(other.nested)
                && this.bufferPool.Equals(other.bufferPool)
                && this.rowMovement.Equals(other.rowMovement)
                && this.globalStats.Equals(other.globalStats)
                && this.userStats.Equals(other.userStats)
                && this.clusterOwner.Equals(other.clusterOwner));
        }

        /// <summary>
        /// Gives the column expression for the table-name condition, qualified with the tabs alias.
        /// </summary>
        protected override string GetColumnName()
        {
            // With CaseSensitive false the result is LOWER(tabs.table_name), which matches the
            // LOWER forms used for the string columns above; with it true the bare tabs.table_name
            // is used.
            return CaseSensitive ? "tabs.table_name" : "LOWER(tabs.table_name)";
        }
    }
}
