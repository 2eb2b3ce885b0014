/*
 * Scheme strings held as constants, one per data source. Several values differ from DbProviders
 * for the same name, e.g. SqlServer is lowercase "sqlserver" here, and SybaseASE is "Sybase"
 * rather than "ASE".
 */
namespace Quest.Toad
{
	/// <summary>
	/// Constants for TRL Schemes.
	/// </summary>
	internal static class TrlSchemes
	{
		internal const string Access = "access";
		internal const string CloudDB = "cloud";
		internal const string DB2 = "db2";
		internal const string Excel = "excel";
		internal const string LocalDB = "localdb";
		/// <summary>
		/// A second scheme for local storage that has no counterpart in DbProviders.
		/// </summary>
		internal const string LocalDbHetero = "heterodb";
		internal const string MySQL = "mysql";
		internal const string Odbc = "odbc";
		internal const string Oracle = "oracle";
		internal const string PostgreSQL = "postgres";
		public const string SybaseASE = "Sybase";
		internal const string SybaseIQ = "IQ";
		public const string SybaseSqlAnywhere = "SQLAnywhere";
		internal const string SapHana = "SAP Hana";
		internal const string SqlServer = "sqlserver";
		internal const string Teradata = "teradata";
	}
}
