/*
 * Describes a filter over Oracle index metadata. Each property holds a criterion for one column of
 * the view or table aliased "a", named by its SqlFilterColumn attribute, while GetColumnName
 * supplies the index-name column itself. Enum criteria are bit sets whose members carry a
 * SqlLiteral with the exact text stored in that column; string, number and date criteria live in
 * nested filter objects that are exposed read-only and edited in place. The copy constructor,
 * Clone and Equals all walk the same field list. A new criterion therefore needs a field, a line
 * in the copy constructor and a term in Equals, or copies and comparisons will silently ignore it.
 */
using System;
using Quest.Toad.Filter;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Settings;

namespace Quest.Toad.Oracle.Filter
{
	/// <summary>
	/// Sealed and serializable. Deserialization runs through the SerializationInfo constructor
	/// below, not through base-class state.
	/// </summary>
	[Serializable]
	public sealed class IndexFilterInfo : SqlFilterInfo
	{
		
		#region IndexTypeEnum enum

		/// <summary>
		/// Flags bit set of index kinds; each named member is a distinct power of two, so several
		/// can be held at once, e.g. Bitmap | Reverse = 1 | 4 = 5. Any is zero, the default, and is
		/// the one member with no SqlLiteral.
		/// </summary>
		[Serializable, Flags]
		public enum IndexTypeEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("Bitmap"), SqlLiteral("'BITMAP'")]
			Bitmap = 1,
			[GlobalizedName("Normal"), SqlLiteral("'NORMAL'")]
			Normal = 2,
			/// <summary>
			/// The literal text differs from the member name; any criterion built from these
			/// members must use the SqlLiteral text, since that is what the INDEX_TYPE column is
			/// compared with.
			/// </summary>
			[GlobalizedName("Reverse"), SqlLiteral("'NORMAL/REV'")]
			Reverse = 4,
			[GlobalizedName("Function Based"), SqlLiteral("'FUNCTION-BASED NORMAL'")]
			Function = 8,
			[GlobalizedName("Function Based Bitmap"), SqlLiteral("'FUNCTION-BASED BITMAP'")]
			FunctionBitmap = 16,
			[GlobalizedName("Domain"), SqlLiteral("'DOMAIN'")]
			Domain = 32,
		}

		#endregion

		#region UniquenessEnum enum

		/// <summary>
		/// Same pattern as IndexTypeEnum: Any is zero with no literal, and the other members are
		/// single bits that can be combined, e.g. NonUnique | Unique = 3.
		/// </summary>
		[Serializable, Flags]
		public enum UniquenessEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("Non Unique"), SqlLiteral("'NONUNIQUE'")]
			NonUnique = 1,
			[GlobalizedName("Unique"), SqlLiteral("'UNIQUE'")]
			Unique = 2,
		}

		#endregion

		#region StatusEnum enum
		
		[Serializable, Flags]
		public enum StatusEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("Valid"), SqlLiteral("'VALID'")]
			Valid = 1,
			[GlobalizedName("Unusable"), SqlLiteral("'UNUSABLE'")]
			Unusable = 2,
		}

		#endregion

		#region PartitionedEnum enum

		[Serializable, Flags]
		public enum PartitionedEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("No"), SqlLiteral("'NO'")]
			No = 1,
			[GlobalizedName("Yes"), SqlLiteral("'YES'")]
			Yes = 2,
		}

		#endregion

		#region CompressionEnum enum

		[Serializable, Flags]
		public enum CompressionEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("Disabled"), SqlLiteral("'DISABLED'")]
			Disabled = 1,
			[GlobalizedName("Enabled"), SqlLiteral("'ENABLED'")]
			Enabled = 2,
		}

		#endregion

		#region TemporaryEnum enum

		/// <summary>
		/// Unlike the 'NO'/'YES' enums, this and the next two use single-character literals
		/// 'N'/'Y'; each literal must match how its own column spells the value, so the enums are
		/// not interchangeable even though their members share names.
		/// </summary>
		[Serializable, Flags]
		public enum TemporaryEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("No"), SqlLiteral("'N'")]
			No = 1,
			[GlobalizedName("Yes"), SqlLiteral("'Y'")]
			Yes = 2,
		}

		#endregion

		#region GeneratedEnum enum

		[Serializable, Flags]
		public enum GeneratedEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("No"), SqlLiteral("'N'")]
			No = 1,
			[GlobalizedName("Yes"), SqlLiteral("'Y'")]
			Yes = 2,
		}

		#endregion

		#region SecondaryEnum enum

		[Serializable, Flags]
		public enum SecondaryEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("No"), SqlLiteral("'N'")]
			No = 1,
			[GlobalizedName("Yes"), SqlLiteral("'Y'")]
			Yes = 2,
		}

		#endregion
		
		#region UserStatsEnum enum

		[Serializable, Flags]
		public enum UserStatsEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("No"), SqlLiteral("'NO'")]
			No = 1,
			[GlobalizedName("Yes"), SqlLiteral("'YES'")]
			Yes = 2,
		}

		#endregion
		
		#region GlobalStatsEnum enum

		[Serializable, Flags]
		public enum GlobalStatsEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("No"), SqlLiteral("'NO'")]
			No = 1,
			[GlobalizedName("Yes"), SqlLiteral("'YES'")]
			Yes = 2,
		}

		#endregion

		#region DomidxStatusEnum enum

		[Serializable, Flags]
		public enum DomidxStatusEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("Valid"), SqlLiteral("'VALID'")]
			Valid = 1,
			/// <summary>
			/// The display name "Invalid" and the literal differ; the comparison uses the literal,
			/// so renaming the member or its GlobalizedName does not change what is matched.
			/// </summary>
			[GlobalizedName("Invalid"), SqlLiteral("'IDXTYP_INVLD'")]
			Invalid = 2,
		}

		#endregion

		#region DomidxOpstatusEnum enum

		[Serializable, Flags]
		public enum DomidxOpstatusEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("Valid"), SqlLiteral("'VALID'")]
			Valid = 1,
			[GlobalizedName("Failed"), SqlLiteral("'FAILED'")]
			Failed = 2,
		}

		#endregion

		#region FuncidxStatusEnum enum

		[Serializable, Flags]
		public enum FuncidxStatusEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("Enabled"), SqlLiteral("'ENABLED'")]
			Enabled = 1,
			[GlobalizedName("Disabled"), SqlLiteral("'DISABLED'")]
			Disabled = 2,
		}

		#endregion

		#region JoinIndexEnum enum

		[Serializable, Flags]
		public enum JoinIndexEnum
		{
			[GlobalizedName("Any")]
			Any = 0,
			[GlobalizedName("No"), SqlLiteral("'NO'")]
			No = 1,
			[GlobalizedName("Yes"), SqlLiteral("'YES'")]
			Yes = 2,
		}

		#endregion

		#region Properties
		
		/// <summary>
		/// Every enum-valued field starts at its Any member (zero), so a newly constructed filter
		/// holds no enum criterion until a setter assigns one.
		/// </summary>
		private IndexTypeEnum indexType = IndexTypeEnum.Any;
		[GlobalizedName("Index Type"), GlobalizedCategory("Layout"), SqlFilterColumn("a.INDEX_TYPE")]
		public IndexTypeEnum IndexType
		{
			get { return indexType; }
			set { indexType = value; }
		}
		
		/// <summary>
		/// Two column expressions are given: the plain column and its LOWER form, the same pair
		/// GetColumnName chooses between by CaseSensitive.
		/// </summary>
		private StringFilterInfo tableOwner = new StringFilterInfo();
		[GlobalizedName("Table Owner"), GlobalizedCategory("Layout"), SqlFilterColumn("a.TABLE_OWNER", "LOWER(a.TABLE_OWNER)")]
		public StringFilterInfo TableOwner
		{
			// Get-only: callers change the nested StringFilterInfo in place rather than replacing
			// it, so the field set by the initializer stays the object this filter owns and
			// compares.
			get { return tableOwner; }
		}
		
		private StringFilterInfo tableName = new StringFilterInfo();
		[GlobalizedName("Table Name"), GlobalizedCategory("Layout"), SqlFilterColumn("a.TABLE_NAME", "LOWER(a.TABLE_NAME)")]
		public StringFilterInfo TableName
		{
			get { return tableName; }
		}
		
		private UniquenessEnum uniqueness = UniquenessEnum.Any;
		[GlobalizedName("Uniqueness"), GlobalizedCategory("Layout"), SqlFilterColumn("a.UNIQUENESS")]
		public UniquenessEnum Uniqueness
		{
			get { return uniqueness; }
			set { uniqueness = value; }
		}
		
		private CompressionEnum compression = CompressionEnum.Any;
		[GlobalizedName("Compression"), GlobalizedCategory("Storage"), SqlFilterColumn("a.COMPRESSION")]
		public CompressionEnum Compression
		{
			get { return compression; }
			set { compression = value; }
		}
		
		/// <summary>
		/// Numeric columns get a single expression with no LOWER variant, since case does not apply
		/// to them.
		/// </summary>
		private NumberFilterInfo prefixLength = new NumberFilterInfo();
		[GlobalizedName("Prefix Length"), GlobalizedCategory("Storage"), SqlFilterColumn("a.PREFIX_LENGTH")]
		public NumberFilterInfo PrefixLength
		{
			get { return prefixLength; }
		}
		
		private StringFilterInfo tablespaceName = new StringFilterInfo();
		[GlobalizedName("Tablespace Name"), GlobalizedCategory("Layout"), SqlFilterColumn("a.TABLESPACE_NAME", "LOWER(a.TABLESPACE_NAME)")]
		public StringFilterInfo TablespaceName
		{
			get { return tablespaceName; }
		}
		
		private NumberFilterInfo iniTrans = new NumberFilterInfo();
		[GlobalizedName("Ini Trans"), GlobalizedCategory("Storage"), SqlFilterColumn("a.INI_TRANS")]
		public NumberFilterInfo IniTrans
		{
			get { return iniTrans; }
		}
		
		private NumberFilterInfo maxTrans = new NumberFilterInfo();
		[GlobalizedName("Max Trans"), GlobalizedCategory("Storage"), SqlFilterColumn("a.MAX_TRANS")]
		public NumberFilterInfo MaxTrans
		{
			get { return maxTrans; }
		}
		
		private NumberFilterInfo initialExtent = new NumberFilterInfo();
		[GlobalizedName("Initial Extent"), GlobalizedCategory("Storage"), SqlFilterColumn("a.INITIAL_EXTENT")]
		public NumberFilterInfo InitialExtent
		{
			get { return initialExtent; }
		}
		
		private NumberFilterInfo nextExtent = new NumberFilterInfo();
		[GlobalizedName("Next Extent"), GlobalizedCategory("Storage"), SqlFilterColumn("a.NEXT_EXTENT")]
		public NumberFilterInfo NextExtent
		{
			get { return nextExtent; }
		}
		
		private NumberFilterInfo minExtents = new NumberFilterInfo();
		[GlobalizedName("Min Extents"), GlobalizedCategory("Storage"), SqlFilterColumn("a.MIN_EXTENTS")]
		public NumberFilterInfo MinExtents
		{
			get { return minExtents; }
		}
		
		private NumberFilterInfo maxExtents = new NumberFilterInfo();
		[GlobalizedName("Max Extents"), GlobalizedCategory("Storage"), SqlFilterColumn("a.MAX_EXTENTS")]
		public NumberFilterInfo MaxExtents
		{
			get { return maxExtents; }
		}
		
		private NumberFilterInfo pctIncrease = new NumberFilterInfo();
		[GlobalizedName("PCT Increase"), GlobalizedCategory("Storage"), SqlFilterColumn("a.PCT_INCREASE")]
		public NumberFilterInfo PctIncrease
		{
			get { return pctIncrease; }
		}
		
		private NumberFilterInfo pctThreshold = new NumberFilterInfo();
		[GlobalizedName("PCT Threshold"), GlobalizedCategory("Storage"), SqlFilterColumn("a.PCT_THRESHOLD")]
		public NumberFilterInfo PctThreshold
		{
			get { return pctThreshold; }
		}
		
		private NumberFilterInfo pctFree = new NumberFilterInfo();
		[GlobalizedName("Pct Free"), GlobalizedCategory("Storage"), SqlFilterColumn("a.PCT_FREE")]
		public NumberFilterInfo PctFree
		{
			get { return pctFree; }
		}

		/// <summary>
		/// Logging is held as a free-text string filter, not as a YES/NO enum like the other
		/// flag-like columns.
		/// </summary>
		private StringFilterInfo logging = new StringFilterInfo();
		[GlobalizedName("Logging"), GlobalizedCategory("Archive"), SqlFilterColumn("a.LOGGING", "LOWER(a.LOGGING)")]
		public StringFilterInfo Logging
		{
			get { return logging; }
		}
		
		private NumberFilterInfo blevel = new NumberFilterInfo();
		[GlobalizedName("Blevel"), GlobalizedCategory("Statistics"), SqlFilterColumn("a.BLEVEL")]
		public NumberFilterInfo Blevel
		{
			get { return blevel; }
		}
		
		private NumberFilterInfo leafBlocks = new NumberFilterInfo();
		[GlobalizedName("Leaf Blocks"), GlobalizedCategory("Statistics"), SqlFilterColumn("a.LEAF_BLOCKS")]
		public NumberFilterInfo LeafBlocks
		{
			get { return leafBlocks; }
		}
		
		private NumberFilterInfo distinctKeys = new NumberFilterInfo();
		[GlobalizedName("Distinct Keys"), GlobalizedCategory("Statistics"), SqlFilterColumn("a.DISTINCT_KEYS")]
		public NumberFilterInfo DistinctKeys
		{
			get { return distinctKeys; }
		}
		
		private NumberFilterInfo avgLeafBlocksPerKey = new NumberFilterInfo();
		[GlobalizedName("Avg Leaf Blocks Per Key"), GlobalizedCategory("Statistics"), SqlFilterColumn("a.AVG_LEAF_BLOCKS_PER_KEY")]
		public NumberFilterInfo AvgLeafBlocksPerKey
		{
			get { return avgLeafBlocksPerKey; }
		}
		
		private NumberFilterInfo avgDataBlocksPerKey = new NumberFilterInfo();
		[GlobalizedName("Avg Data Blocks Per Key"), GlobalizedCategory("Statistics"), SqlFilterColumn("a.AVG_DATA_BLOCKS_PER_KEY")]
		public NumberFilterInfo AvgDataBlocksPerKey
		{
			get { return avgDataBlocksPerKey; }
		}
		
		private NumberFilterInfo clusteringFactor = new NumberFilterInfo();
		[GlobalizedName("Clustering Factor"), GlobalizedCategory("Statistics"), SqlFilterColumn("a.CLUSTERING_FACTOR")]
		public NumberFilterInfo ClusteringFactor
		{
			get { return clusteringFactor; }
		}
		
		private StatusEnum status = StatusEnum.Any;
		[GlobalizedName("Status"), GlobalizedCategory("Layout"), SqlFilterColumn("a.STATUS")]
		public StatusEnum Status
		{
			get { return status; }
			set { status = value; }
		}
		
		private NumberFilterInfo numRows = new NumberFilterInfo();
		[GlobalizedName("Num Rows"), GlobalizedCategory("Statistics"), SqlFilterColumn("a.NUM_ROWS")]
		public NumberFilterInfo NumRows
		{
			get { return numRows; }
		}
		
		private NumberFilterInfo sampleSize = new NumberFilterInfo();
		[GlobalizedName("Sample Size"), GlobalizedCategory("Statistics"), SqlFilterColumn("a.SAMPLE_SIZE")]
		public NumberFilterInfo SampleSize
		{
			get { return sampleSize; }
		}
		
		/// <summary>
		/// Dates use their own nested filter type; the copy constructor clones it like the string
		/// and number filters.
		/// </summary>
		private DateTimeFilterInfo lastAnalyzed = new DateTimeFilterInfo();
		[GlobalizedName("Last Analyzed"), GlobalizedCategory("Statistics"), SqlFilterColumn("a.LAST_ANALYZED")]
		public DateTimeFilterInfo LastAnalyzed
		{
			get { return lastAnalyzed; }
		}
		
		private PartitionedEnum partitioned = PartitionedEnum.Any;
		[GlobalizedName("Partitioned"), GlobalizedCategory("Layout"), SqlFilterColumn("a.PARTITIONED")]
		public PartitionedEnum Partitioned
		{
			get { return partitioned; }
			set { partitioned = value; }
		}
		
		private TemporaryEnum temporary = TemporaryEnum.Any;
		[GlobalizedName("Temporary"), GlobalizedCategory("Storage"), SqlFilterColumn("a.TEMPORARY")]
		public TemporaryEnum Temporary
		{
			get { return temporary; }
			set { temporary = value; }
		}
		
		private GeneratedEnum generated = GeneratedEnum.Any;
		[GlobalizedName("Generated"), GlobalizedCategory("Layout"), SqlFilterColumn("a.GENERATED")]
		public GeneratedEnum Generated
		{
			get { return generated; }
			set { generated = value; }
		}
		
		private SecondaryEnum secondary = SecondaryEnum.Any;
		[GlobalizedName("Secondary"), GlobalizedCategory("Layout"), SqlFilterColumn("a.SECONDARY")]
		public SecondaryEnum Secondary
		{
			get { return secondary; }
			set { secondary = value; }
		}
		
		private StringFilterInfo bufferPool = new StringFilterInfo();
		[GlobalizedName("Buffer Pool"), GlobalizedCategory("Layout"), SqlFilterColumn("a.BUFFER_POOL", "LOWER(a.BUFFER_POOL)")]
		public StringFilterInfo BufferPool
		{
			get { return bufferPool; }
		}
		
		private UserStatsEnum userStats = UserStatsEnum.Any;
		/// <summary>
		/// The trailing space after the attribute list has no effect on compilation.
		/// </summary>
		[GlobalizedName("User Stats"), GlobalizedCategory("Statistics"), SqlFilterColumn("a.USER_STATS")] 
		public UserStatsEnum UserStats
		{
			get { return userStats; }
			set { userStats = value; }
		}
		
		private StringFilterInfo itypOwner = new StringFilterInfo();
		[GlobalizedName("Domain Type Owner"), GlobalizedCategory("Domain Index"), SqlFilterColumn("a.ITYP_OWNER", "LOWER(a.ITYP_OWNER)")]
		public StringFilterInfo ItypOwner
		{
			get { return itypOwner; }
		}
		
		private StringFilterInfo itypName = new StringFilterInfo();
		[GlobalizedName("Domain Type Name"), GlobalizedCategory("Domain Index"), SqlFilterColumn("a.ITYP_NAME", "LOWER(a.ITYP_NAME)")]
		public StringFilterInfo ItypName
		{
			get { return itypName; }
		}
		
		private StringFilterInfo parameters = new StringFilterInfo();
		[GlobalizedName("Domain Index Parameters"), GlobalizedCategory("Domain Index"), SqlFilterColumn("a.PARAMETERS", "LOWER(a.PARAMETERS)")]
		public StringFilterInfo Parameters
		{
			get { return parameters; }
		}
		
		private GlobalStatsEnum globalStats = GlobalStatsEnum.Any;
		[GlobalizedName("Global Stats"), GlobalizedCategory("Statistics"), SqlFilterColumn("a.GLOBAL_STATS")]
		public GlobalStatsEnum GlobalStats
		{
			get { return globalStats; }
			set { globalStats = value; }
		}
		
		private DomidxStatusEnum domidxStatus = DomidxStatusEnum.Any;
		[GlobalizedName("Domain Status"), GlobalizedCategory("Domain Index"), SqlFilterColumn("a.DOMIDX_STATUS")]
		public DomidxStatusEnum DomidxStatus
		{
			get { return domidxStatus; }
			set { domidxStatus = value; }
		}
		
		private DomidxOpstatusEnum domidxOpstatus = DomidxOpstatusEnum.Any;
		[GlobalizedName("Domain Opstatus"), GlobalizedCategory("Domain Index"), SqlFilterColumn("a.DOMIDX_OPSTATUS")]
		public DomidxOpstatusEnum DomidxOpstatus
		{
			get { return domidxOpstatus; }
			set { domidxOpstatus = value; }
		}
		
		private FuncidxStatusEnum funcidxStatus = FuncidxStatusEnum.Any;
		[GlobalizedName("Function Index Status"), GlobalizedCategory("Layout"), SqlFilterColumn("a.FUNCIDX_STATUS")] 
		public FuncidxStatusEnum FuncidxStatus
		{
			get { return funcidxStatus; }
			set { funcidxStatus = value; }
		}
		
		private JoinIndexEnum joinIndex = JoinIndexEnum.Any;
		/// <summary>
		/// The only property here without a GlobalizedCategory attribute, so it does not share a
		/// category with the others.
		/// </summary>
		[GlobalizedName("Join Index"), SqlFilterColumn("a.JOIN_INDEX")]
		public JoinIndexEnum JoinIndex
		{
			get { return joinIndex; }
			set { joinIndex = value; }
		}
		
		/// <summary>
		/// Supplies the column for the filter's own name criterion: with CaseSensitive false it
		/// returns "LOWER(a.INDEX_NAME)", otherwise "a.INDEX_NAME", matching the two-expression
		/// form used by the string properties above.
		/// </summary>
		protected override string GetColumnName()
		{
			if (!CaseSensitive)
				return "LOWER(a.INDEX_NAME)";
			return "a.INDEX_NAME";
		}

		#endregion

		#region Constructors
		
		/// <summary>
		/// All fields keep their initializers: every enum criterion is Any and every nested filter
		/// is a fresh instance.
		/// </summary>
		public IndexFilterInfo()
		{
		}

		/// <summary>
		/// Deep copy. Enums are value types and are assigned directly, while every nested filter is
		/// cloned, so editing a criterion on the copy leaves the source unchanged. copy is
		/// dereferenced field by field and must not be null.
		/// </summary>
		public IndexFilterInfo(IndexFilterInfo copy)
			: base(copy)
		{
			indexType = copy.indexType;
			// Each Clone result is cast back to its concrete filter type because Clone returns
			// object; the cast assumes the nested Clone returns the same type.
			tableOwner = (StringFilterInfo)copy.tableOwner.Clone();
			tableName = (StringFilterInfo)copy.tableName.Clone();
			uniqueness = copy.uniqueness;
			compression = copy.compression;
			prefixLength = (NumberFilterInfo)copy.prefixLength.Clone();
			tablespaceName = (StringFilterInfo)copy.tablespaceName.Clone();
			iniTrans = (NumberFilterInfo)copy.iniTrans.Clone();
			maxTrans = (NumberFilterInfo)copy.maxTrans.Clone();
			initialExtent = (NumberFilterInfo)copy.initialExtent.Clone();
			nextExtent = (NumberFilterInfo)copy.nextExtent.Clone();
			minExtents = (NumberFilterInfo)copy.minExtents.Clone();
			maxExtents = (NumberFilterInfo)copy.maxExtents.Clone();
			pctIncrease = (NumberFilterInfo)copy.pctIncrease.Clone();
			pctThreshold = (NumberFilterInfo)copy.pctThreshold.Clone();
			pctFree = (NumberFilterInfo)copy.pctFree.Clone();
			logging = (StringFilterInfo) copy.logging.Clone();
			blevel = (NumberFilterInfo)copy.blevel.Clone();
			leafBlocks = (NumberFilterInfo)copy.leafBlocks.Clone();
			distinctKeys = (NumberFilterInfo)copy.distinctKeys.Clone();
			avgLeafBlocksPerKey = (NumberFilterInfo)copy.avgLeafBlocksPerKey.Clone();
			avgDataBlocksPerKey = (NumberFilterInfo)copy.avgDataBlocksPerKey.Clone();
			clusteringFactor = (NumberFilterInfo)copy.clusteringFactor.Clone();
			status = copy.status;
			numRows = (NumberFilterInfo)copy.numRows.Clone();
			sampleSize = (NumberFilterInfo)copy.sampleSize.Clone();
			lastAnalyzed = (DateTimeFilterInfo)copy.lastAnalyzed.Clone();
			partitioned = copy.partitioned;
			temporary = copy.temporary;
			generated = copy.generated;
			secondary = copy.secondary;
			bufferPool = (StringFilterInfo)copy.bufferPool.Clone();
			userStats = copy.userStats;
			itypOwner = (StringFilterInfo)copy.itypOwner.Clone();
			itypName = (StringFilterInfo)copy.itypName.Clone();
			parameters = (StringFilterInfo)copy.parameters.Clone();
			globalStats = copy.globalStats;
			domidxStatus = copy.domidxStatus;
			domidxOpstatus = copy.domidxOpstatus;
			funcidxStatus = copy.funcidxStatus;
			joinIndex = copy.joinIndex;
		}

		/// <summary>
		/// Deserialization constructor. The parameterless base constructor runs implicitly and the
		/// field initializers run first, so any field the custom deserializer does not restore
		/// keeps its default (Any or an empty nested filter).
		/// </summary>
		public IndexFilterInfo(System.Runtime.Serialization.SerializationInfo sinfo, System.Runtime.Serialization.StreamingContext sc)
		{
			// Restores this object's state from sinfo through the shared ModuleSettings routine,
			// not field by field here.
			ModuleSettings.CustomDeserializer(this, sinfo, sc);
		}
		
		#endregion

		/// <summary>
		/// Returns a full deep copy by routing through the copy constructor; the result is an
		/// IndexFilterInfo typed as object.
		/// </summary>
		public override object Clone()
		{
			return new IndexFilterInfo(this);
		}
		
		/// <summary>
		/// The hash uses only base-class state. That stays consistent with Equals, because two
		/// objects equal here must first be equal by base.Equals, so equal objects share a base
		/// hash.
		/// </summary>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Equality requires the base criteria to match first, then every field in this class,
		/// compared with the same field list that the copy constructor copies.
		/// </summary>
		public override bool Equals(object obj)
		{
			// Checked before the type test, so a base-level mismatch returns false without
			// casting.
			if (!base.Equals(obj))
				return false;
			// The cast via "as" yields null for a non-IndexFilterInfo obj, and the null check
			// below then returns false instead of throwing.
			IndexFilterInfo fi = obj as IndexFilterInfo;
			// Enum fields compare by value. Each nested filter is compared through its own Equals,
			// so two distinct but identically configured nested filters count as equal only as far
			// as that Equals allows. The && chain stops at the first mismatch.
			return ((fi != null)
				&& indexType.Equals(fi.indexType)
				&& tableOwner.Equals(fi.tableOwner)
				&& tableName.Equals(fi.tableName)
				&& uniqueness.Equals(fi.uniqueness)
				&& compression.Equals(fi.compression)
				&& prefixLength.Equals(fi.prefixLength)
				&& tablespaceName.Equals(fi.tablespaceName)
				&& iniTrans.Equals(fi.iniTrans)
				&& maxTrans.Equals(fi.maxTrans)
				&& initialExtent.Equals(fi.initialExtent)
				&& nextExtent.Equals(fi.nextExtent)
				&& minExtents.Equals(fi.minExtents)
				&& maxExtents.Equals(fi.maxExtents)
				&& pctIncrease.Equals(fi.pctIncrease)
				&& pctThreshold.Equals(fi.pctThreshold)
				&& pctFree.Equals(fi.pctFree)
				&& logging.Equals(fi.logging)
				&& blevel.Equals(fi.blevel)
				&& leafBlocks.Equals(fi.leafBlocks)
				&& distinctKeys.Equals(fi.distinctKeys)
				&& avgLeafBlocksPerKey.Equals(fi.avgLeafBlocksPerKey)
				&& avgDataBlocksPerKey.Equals(fi.avgDataBlocksPerKey)
				&& clusteringFactor.Equals(fi.clusteringFactor)
				&& status.Equals(fi.status)
				&& numRows.Equals(fi.numRows)
				&& sampleSize.Equals(fi.sampleSize)
				&& lastAnalyzed.Equals(fi.lastAnalyzed)
				&& partitioned.Equals(fi.partitioned)
				&& temporary.Equals(fi.temporary)
				&& generated.Equals(fi.generated)
				&& secondary.Equals(fi.secondary)
				&& bufferPool.Equals(fi.bufferPool)
				&& userStats.Equals(fi.userStats)
				&& itypOwner.Equals(fi.itypOwner)
				&& itypName.Equals(fi.itypName)
				&& parameters.Equals(fi.parameters)
				&& globalStats.Equals(fi.globalStats)
				&& domidxStatus.Equals(fi.domidxStatus)
				&& domidxOpstatus.Equals(fi.domidxOpstatus)
				&& funcidxStatus.Equals(fi.funcidxStatus)
				&& joinIndex.Equals(fi.joinIndex)
				);
		}
	}
}
