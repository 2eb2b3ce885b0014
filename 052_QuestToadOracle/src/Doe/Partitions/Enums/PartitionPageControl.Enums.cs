namespace Quest.Toad.Oracle.Doe.Partitions.Enums
{
	using Quest.Toad.GlobalizedProperties;


	/// <summary>
	/// Parallel mode specifing.
	/// </summary>
	public enum EnumParallelSpecify
	{
		/// <summary>
		/// Specify in clause value.
		/// </summary>
		[GlobalizedName("Specify value")]
		SpecifyValue,

		/// <summary>
		/// Clause isn't specified.
		/// </summary>
		[GlobalizedName("Don't specify")]
		DontSpecify,

		/// <summary>
		/// No parallel clause is specified.
		/// </summary>
		[GlobalizedName("No Parallel")]
		NoParallel,

		/// <summary>
		/// Parallel clause is specified.
		/// </summary>
		[GlobalizedName("Parallel")]
		Parallel
	}

	/// <summary>
	/// Partition name generation mode.
	/// </summary>
	public enum EnumPartitionNameGenerationMode
	{
		/// <summary>
		/// User named.
		/// </summary>
		[GlobalizedName("User named")]
		UserNamed,

		/// <summary>
		/// System named.
		/// </summary>
		[GlobalizedName("System named")]
		SystemNamed
	};

	/// <summary>
	/// Includes all indexes, or not.
	/// </summary>
	public enum EnumIndexesIncluding
	{
		/// <summary>
		/// All indexes should be.
		/// </summary>
		[GlobalizedName("Including")]
		Including,

		/// <summary>
		/// All indexes shouldn't be.
		/// </summary>
		[GlobalizedName("Excluding")]
		Excluding
	};

	/// <summary>
	/// Global index update options.
	/// </summary>
	public enum EnumGlobalIndexesUpdate
	{
		/// <summary>
		/// Invalidate.
		/// </summary>
		[GlobalizedName("Invalidate")]
		Invalidate,

		/// <summary>
		/// Update.
		/// </summary>
		[GlobalizedName("Update")]
		Update
	};

	/// <summary>
	/// Operation choice variants: 1)Merge 2)Split 3)Drop.
	/// </summary>
	public enum EnumMergeSplitDrop
	{
		/// <summary>
		/// Merge value.
		/// </summary>
		[GlobalizedName("Merge")]
		Merge,

		/// <summary>
		/// Split value.
		/// </summary>
		[GlobalizedName("Split")]
		Split,

		/// <summary>
		/// Drop value.
		/// </summary>
		[GlobalizedName("Drop")]
		Drop
	};


	/// <summary>
	/// Partitioning types.
	/// </summary>
	public enum EnumPartitionType
	{
		/// <summary>
		/// Range partitioning type.
		/// </summary>
		[GlobalizedName("Range")]
		Range,

		/// <summary>
		/// List partitioning type.
		/// </summary>
		[GlobalizedName("List")]
		List,

		/// <summary>
		/// Hash partitioning type.
		/// </summary>
		[GlobalizedName("Hash")]
		Hash
	}

	/// <summary>
	/// Sub partitioning types.
	/// </summary>
	public enum EnumSubPartitionType
	{
		/// <summary>
		/// List partitioning type.
		/// </summary>
		[GlobalizedName("List")]
		List,

		/// <summary>
		/// Hash partitioning type.
		/// </summary>
		[GlobalizedName("Hash")]
		Hash
	}

	/// <summary>
	/// Actions on tablespaces choice.
	/// </summary>
	public enum EnumTablespaceActionsChoice
	{
		/// <summary>
		/// Nothing.
		/// </summary>
		[GlobalizedName("None")]
		None,

		/// <summary>
		/// Clears all tablespace fields.
		/// </summary>
		[GlobalizedName("Clear Tablespace Names")]
		ClearTablespaceNames,

		/// <summary>
		/// Fills blank tablespace fields with selected.
		/// </summary>
		[GlobalizedName("Fill Blank Tablespaces With Selected")]
		FillBlankTablespacesWithSelected,

		/// <summary>
		/// Assigns selected tablespace to all selected subpartitions.
		/// </summary>
		[GlobalizedName("Assign Tablespace To Selected Subpartitions")]
		AssignTablespaceToSelectedSubpartitions,

		/// <summary>
		/// Assigns selected tablespace to all displayed subpartitions.
		/// </summary>
		[GlobalizedName("Assign Tablespace To All Subpartitions")]
		AssignTablespaceToAllSubpartitions

	}

}
