/*
 * Holds one lowercase or mixed-case string constant per database kind, for use where compile-time
 * constants are needed.
 */
namespace Quest.Toad
{
	internal static class TrlSchemes
	{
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
		/// SybaseASE holds the same text as DbProviders.Sybase, not DbProviders.SybaseASE.
		/// </summary>
		public const string SybaseASE = "Sybase";
		internal const string SybaseIQ = "IQ";
		public const string SybaseSqlAnywhere = "SQLAnywhere";
		internal const string SapHana = "SAP Hana";
		internal const string SqlServer = "sqlserver";
		internal const string Teradata = "teradata";
	}
}
