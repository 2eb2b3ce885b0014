namespace Quest.Toad
{
	internal static class ToadWideConstants
	{
		/// <summary>
		/// Compile-time constants are copied into each caller when it is built, so changing one
		/// here needs a rebuild of every assembly that uses it.
		/// </summary>
		internal const bool IsBeta = false;

		internal const string BranchBuild = "360";

		/// <summary>
		/// Zero goes with IsBeta being false.
		/// </summary>
		internal const long BetaDate = 0;

		internal const string DevExpressVersion = "v18.2";
	}

	/// <summary>
	/// Contains a list of strings that relate to ADO.NET providers
	/// </summary>
	/// <remarks>Please do not use any of these values! They will be deprecated in the future.
	/// Please use the <see cref="GetProviderNameDelegate"/> delegate instead.
	/// </remarks>
	internal static class DbProviders
	{
        /// <summary>
        /// These values are display-style names with spaces and mixed case, so they differ from the
        /// TrlSchemes values for the same provider.
        /// </summary>
        internal const string Access = "Access";
        internal const string CloudDB = "Cloud Database";
		internal const string TeamServer = "TeamServer";
        internal const string DB2 = "DB2";
        internal const string DB2ZOS = "DB2ZOS";
        internal const string Excel = "Excel";
        internal const string LocalDB = "Local Storage";
		internal const string MySQL = "MySQL";
		internal const string Odbc = "Odbc";
		internal const string Oracle = "Oracle";
		internal const string PostgreSQL = "PostgreSQL";
		internal const string Sybase = "Sybase";
		/// <summary>
		/// The Sybase variants use short names that do not repeat "Sybase".
		/// </summary>
		internal const string SybaseASE = "ASE";
		internal const string SybaseIQ = "IQ";
		internal const string SybaseSqlAnywhere = "SQLAnywhere";
		internal const string SapHana = "SAP Hana";
		internal const string SqlServer = "SqlServer";
		internal const string SqlAzure = "SqlAzure";
		internal const string SqlAzureDW = "SqlAzureDW";
		internal const string SqlAzureManagedInstance = "SqlAzureManagedInstance";
		internal const string SqlServerPDW = "PDW";
		internal const string Teradata = "Teradata";
		internal const string TextCsv = "TextCsv";
	}

	/// <summary>
	/// Contains a list of strings that relate to ADO.NET providers
	/// </summary>
	internal static class TrlSchemes
	{
        /// <summary>
        /// Mostly lower-case scheme names; a comparison that is case sensitive must match them
        /// exactly.
        /// </summary>
        internal const string Access = "access";
        internal const string CloudDB = "cloud";
        internal const string DB2 = "db2";
        internal const string Excel = "excel";
        internal const string LocalDB = "localdb";
        internal const string LocalDbHetero = "heterodb";
		internal const string MySQL = "mysql";
        internal const string Odbc = "odbc";
        internal const string Oracle = "oracle";
        internal const string PostgreSQL = "postgres";
		/// <summary>
		/// Declared public, but the enclosing class is internal, so it is reachable only from
		/// within this assembly.
		/// </summary>
		public const string SybaseASE = "Sybase";
		internal const string SybaseIQ = "IQ";
		public const string SybaseSqlAnywhere = "SQLAnywhere";
		/// <summary>
		/// Unlike the other schemes this value keeps capitals and a space, and it equals
		/// DbProviders.SapHana.
		/// </summary>
		internal const string SapHana = "SAP Hana";
		internal const string SqlServer = "sqlserver";
		internal const string Teradata = "teradata";
	}
}
