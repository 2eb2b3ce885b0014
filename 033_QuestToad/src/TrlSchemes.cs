namespace Quest.Toad
{
	/// <summary>
	/// Scheme identifiers are compared as plain strings, so their differing case and the embedded
	/// space in "SAP Hana" must be kept exactly; two members are public although the class is
	/// internal, which limits them to internal reach anyway.
	/// </summary>
	internal static class TrlSchemes
	{
		/// <summary>
		/// Access Database.
		/// </summary>
		internal const string Access = "access";
		/// <summary>
		/// Cloud database.
		/// </summary>
		internal const string CloudDB = "cloud";
		/// <summary>
		/// Db2
		/// </summary>
		internal const string DB2 = "db2";
		/// <summary>
		/// The Excel scheme.
		/// </summary>
		internal const string Excel = "excel";
		/// <summary>
		/// LocalDB scheme
		/// </summary>
		internal const string LocalDB = "localdb";
		/// <summary>
		/// Heterogeneous LocalDB scheme
		/// </summary>
		internal const string LocalDbHetero = "heterodb";
		/// <summary>
		/// MySQL Scheme
		/// </summary>
		internal const string MySQL = "mysql";
		/// <summary>
		/// Odbc.
		/// </summary>
		internal const string Odbc = "odbc";
		/// <summary>
		/// Oracle
		/// </summary>
		internal const string Oracle = "oracle";
		/// <summary>
		/// PostgreSQL
		/// </summary>
		internal const string PostgreSQL = "postgres";
		/// <summary>
		/// Sybase ASE.
		/// </summary>
		public const string SybaseASE = "Sybase";
		/// <summary>
		/// Sybase IQ.
		/// </summary>
		internal const string SybaseIQ = "IQ";
		/// <summary>
		/// Sybase SqlAnywhere.
		/// </summary>
		public const string SybaseSqlAnywhere = "SQLAnywhere";
		/// <summary>
		/// The SAP Hana scheme.
		/// </summary>
		internal const string SapHana = "SAP Hana";
		/// <summary>
		/// SqlServer
		/// </summary>
		internal const string SqlServer = "sqlserver";
		/// <summary>
		/// Teradata.
		/// </summary>
		internal const string Teradata = "teradata";
	}
}
