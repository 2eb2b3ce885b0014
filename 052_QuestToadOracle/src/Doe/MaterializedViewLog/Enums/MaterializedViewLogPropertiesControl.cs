namespace Quest.Toad.Oracle.Doe.MaterializedViewLog.Enums
{
	using Quest.Toad.GlobalizedProperties;

	/// <summary>
	/// Cache clause options.
	/// </summary>
	public enum CacheEnum
	{
		/// <summary>
		/// Clause isn't specified.
		/// </summary>
		[GlobalizedName("Default")]
		Default,

		/// <summary>
		/// CACHE clause.
		/// </summary>
		[GlobalizedName("Cache")]
		CACHE,

		/// <summary>
		/// NOCACHE clause.
		/// </summary>
		[GlobalizedName("No Cache")]
		NOCACHE
	}

	/// <summary>
	/// Logging clause options.
	/// </summary>
	public enum LoggingEnum
	{
		/// <summary>
		/// Clause isn't specified.
		/// </summary>
		[GlobalizedName("Default")]
		Default,

		/// <summary>
		/// LOGGING clause.
		/// </summary>
		[GlobalizedName("Logging")]
		LOGGING,

		/// <summary>
		/// NOLOGGING clause.
		/// </summary>
		[GlobalizedName("No Logging")]
		NOLOGGING
	}

	/// <summary>
	/// New values clause options.
	/// </summary>
	public enum NewValuesEnum
	{
		/// <summary>
		/// Clause isn't specified.
		/// </summary>
		[GlobalizedName("Default")]
		Default,

		/// <summary>
		/// INCLUDING NEW VALUES.
		/// </summary>
		[GlobalizedName("Including")]
		INCLUDING,

		/// <summary>
		/// EXCLUDING NEW VALUES.
		/// </summary>
		[GlobalizedName("Excluding")]
		EXCLUDING
	}

	/// <summary>
	/// Parallel clause options.
	/// </summary>
	public enum ParallelEnum
	{
		/// <summary>
		/// Clause isn't specified.
		/// </summary>
		[GlobalizedName("Default")]
		Default,

		/// <summary>
		/// PARALLEL clause.
		/// </summary>
		[GlobalizedName("Parallel")]
		PARALLEL,

		/// <summary>
		/// NOPARALLEL clause.
		/// </summary>
		[GlobalizedName("No Parallel")]
		NOPARALLEL
	}
}
