/*
 * Holds the assembly-wide string and flag constants: database provider names, build settings,
 * plugin directory paths relative to the install folder, and TRL scheme identifiers. All of them
 * are compile-time constants, so their values are fixed into every use site in the assembly. The
 * provider names and the schemes are separate vocabularies, and for some databases the two strings
 * differ.
 */
namespace Quest.Toad
{
	/// <summary>
	/// Provider names are matched as exact strings, so several hold spaces or differ from their
	/// member names, such as "Local Storage", "Cloud Database" and "SAP Hana".
	/// </summary>
	internal static class DbProviders
	{
		internal const string Access = "Access";
		internal const string CloudDB = "Cloud Database";
		internal const string TeamServer = "TeamServer";
		internal const string DB2 = "DB2";
		internal const string DB2ZOS = "DB2ZOS";
		internal const string Excel = "Excel";
		/// <summary>
		/// The provider string is "Local Storage", while the matching TRL scheme below is
		/// "localdb".
		/// </summary>
		internal const string LocalDB = "Local Storage";
		internal const string MySQL = "MySQL";
		internal const string Odbc = "Odbc";
		internal const string Oracle = "Oracle";
		internal const string PostgreSQL = "PostgreSQL";
		internal const string Sybase = "Sybase";
		/// <summary>
		/// The three Sybase variants use short values ("ASE", "IQ", "SQLAnywhere") that do not
		/// repeat the "Sybase" prefix held by the general Sybase entry.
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
	/// Since IsBeta is a const false, any branch on it is settled when the code is compiled.
	/// </summary>
	internal static class ToadWideConstants
	{
		internal const bool IsBeta = false;
		/// <summary>
		/// Zero here sits alongside IsBeta being false.
		/// </summary>
		internal const long BetaDate = 0L;
		internal const string BranchBuild = "360";
		internal const string DevExpressVersion = "v18.2";
	}

	/// <summary>
	/// Paths use backslash separators and are relative. Most sit under "Plugins", but
	/// SSMSInstallation does not.
	/// </summary>
	internal static class ToadWideDirectories
	{
		internal const string ModuleDirectory_Plugins = "Plugins";
		/// <summary>
		/// Nested entries repeat their parent's path in full, so renaming a parent directory means
		/// editing every child that starts with it.
		/// </summary>
		internal const string ModuleDirectory_Core = "Plugins\\Core";
		internal const string ModuleDirectory_JobManagement = "Plugins\\Core\\JobManagement";
		internal const string ModuleDirectory_SQLTuning = "Plugins\\Core\\SQL Tuning";
		internal const string ModuleDirectory_64bit = "";
		internal const string ModuleDirectory_Analytics = "Plugins\\TDP2Analytics";
		internal const string ModuleDirectory_Automation = "Plugins\\Automation";
		internal const string ModuleDirectory_Dashboard = "Plugins\\Dashboard";
		internal const string ModuleDirectory_DataCompare = "Plugins\\DataCompare";
		internal const string ModuleDirectory_DataGenerator = "Plugins\\DataGenerator";
		internal const string ModuleDirectory_DatabaseMap = "Plugins\\DatabaseMap";
		internal const string ModuleDirectory_Developer = "Plugins\\Developer";
		internal const string ModuleDirectory_Diff = "Plugins\\Diff";
		internal const string ModuleDirectory_ServerDiscovery = "Plugins\\ServerDiscovery";
		internal const string ModuleDirectory_SmartGrid = "Plugins\\SmartGrid";
		internal const string ModuleDirectory_SSMSInstallation = "SSMSInstallation";
		internal const string ModuleDirectory_Testing = "Plugins\\Testing";
		internal const string ModuleDirectory_VersionControl = "Plugins\\VersionControl";
		internal const string ModuleDirectory_Workflow = "Plugins\\Workflow";
		internal const string ModuleDirectory_SchemaCompare = "Plugins\\SchemaCompare";
		internal const string ModuleDirectory_SchemaCompare_SmokeTests = "Plugins\\SchemaCompare\\SmokeTests";
		internal const string ModuleDirectory_DB2 = "Plugins\\DB2";
		internal const string ModuleDirectory_DB2_Compare = "Plugins\\DB2\\Compare";
		internal const string ModuleDirectory_DB2_Compare_Smoke = "Plugins\\DB2\\Compare\\Smoke";
		/// <summary>
		/// The DB2 data generator, migration and schema entries all sit under
		/// "Plugins\\DB2\\Compare", not directly under "Plugins\\DB2".
		/// </summary>
		internal const string ModuleDirectory_DB2_DataGenerator = "Plugins\\DB2\\Compare\\DataGenerator";
		internal const string ModuleDirectory_DB2_Migration = "Plugins\\DB2\\Compare\\Migration";
		internal const string ModuleDirectory_DB2_SchemaCompare = "Plugins\\DB2\\Compare\\Schema";
		internal const string ModuleDirectory_CloudDB = "Plugins\\CloudDB";
		internal const string ModuleDirectory_LocalDB = "Plugins\\LocalDB";
		internal const string ModuleDirectory_MySQL = "Plugins\\MySQL";
		internal const string ModuleDirectory_MySQL_Compare = "Plugins\\MySQL\\Compare";
		internal const string ModuleDirectory_Odbc = "Plugins\\Odbc";
		internal const string ModuleDirectory_Oracle = "Plugins\\Oracle";
		internal const string ModuleDirectory_Postgres = "Plugins\\Postgres";
		internal const string ModuleDirectory_SAP = "Plugins\\SAP";
		internal const string ModuleDirectory_SqlServer = "Plugins\\SqlServer";
		internal const string ModuleDirectory_SqlServer_ServerCompare = "Plugins\\SqlServer\\ServerCompare";
		internal const string ModuleDirectory_SqlServer_LogReader = "Plugins\\SqlServer\\LogReader";
		internal const string ModuleDirectory_Teradata = "Plugins\\Teradata";
	}

	/// <summary>
	/// Most schemes are lowercase. The Sybase entries and SapHana are mixed case, and SapHana holds
	/// a space, so comparisons against these strings must match them exactly.
	/// </summary>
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
		/// <summary>
		/// The scheme is "postgres", while the provider name above is "PostgreSQL", so the two
		/// constants cannot be used in place of each other.
		/// </summary>
		internal const string PostgreSQL = "postgres";
		/// <summary>
		/// Marking a member public does not widen its reach beyond the internal class, so it is
		/// still visible only inside this assembly.
		/// </summary>
		public const string SybaseASE = "Sybase";
		internal const string SybaseIQ = "IQ";
		public const string SybaseSqlAnywhere = "SQLAnywhere";
		/// <summary>
		/// This value equals DbProviders.SapHana, and SybaseSqlAnywhere likewise equals its
		/// provider constant.
		/// </summary>
		internal const string SapHana = "SAP Hana";
		internal const string SqlServer = "sqlserver";
		internal const string Teradata = "teradata";
	}
}
