namespace Quest.Toad
{
	/// <summary>
	/// Know DB provider constants.
	/// </summary>
	/// <remarks>
	/// This class is a central point where provider constants should be stored.
	/// Old code contains a lot of references to hardcoded provider names (strings)
	/// or external referenced classes, which introduces tight coupling and high volatility not desirable in
	/// Component Oriented Solutions.
	/// GetProvider() function can not be used due to the performance reasons.
	/// </remarks>
	internal static class DbProviders
	{
		/// <summary>
		/// These strings are compared with provider type names, such as the "Oracle" check in
		/// DBMSOutputMonitor, so their exact spelling and case matter.
		/// </summary>
		internal const string Access  = "Access";
		internal const string CloudDB = "Cloud Database";
		internal const string TeamServer = "TeamServer";
		internal const string DB2     = "DB2";
		internal const string DB2ZOS  = "DB2ZOS";
		internal const string Excel   = "Excel";
		internal const string LocalDB = "Local Storage";
		internal const string MySQL   = "MySQL";
		internal const string Odbc    = "Odbc";
		internal const string Oracle  = "Oracle";
		internal const string PostgreSQL = "PostgreSQL";
		internal const string Sybase  = "Sybase";
		internal const string SybaseASE  = "ASE";
		internal const string SybaseIQ  = "IQ";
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
}
