namespace Quest.Toad
{
	/// <summary>
	/// Constant directory names used across Toad
	/// </summary>
	internal static class ToadWideDirectories
	{
		/// <summary>
		/// Top level directory for all Toad modules
		/// </summary>
		internal const string ModuleDirectory_Plugins = "Plugins";
		/// <summary>
		/// Directory containing the assemblies for "ToadWindows" project
		/// </summary>
		internal const string ModuleDirectory_Core = ModuleDirectory_Plugins + "\\" + "Core";
		/// <summary>
		/// Directory containing the assemblies for "Job Management" module
		/// </summary>
		internal const string ModuleDirectory_JobManagement = ModuleDirectory_Core + "\\" + "JobManagement";
		/// <summary>
		/// Directory containing the assemblies for "SQL Tuning" module
		/// </summary>
		internal const string ModuleDirectory_SQLTuning = ModuleDirectory_Core + "\\" + "SQL Tuning";
		/// <summary>
		/// In case we have to extract a 64-bit variant of a DLL
		/// </summary>
		internal const string ModuleDirectory_64bit = ""; // basically we have no 32 and 64 bit variants of such DLLs, they are empty directories yet really no need to have them
		/// <summary>
		/// Directory containing the assemblies for "Analytics" module
		/// </summary>
		internal const string ModuleDirectory_Analytics = ModuleDirectory_Plugins + "\\" + "TDP2Analytics";
		/// <summary>
		/// Directory containing the assemblies for "Automation" module
		/// </summary>
		internal const string ModuleDirectory_Automation = ModuleDirectory_Plugins + "\\" + "Automation";
		/// <summary>
		/// Directory containing the assemblies for "Dashboard" module
		/// </summary>
		internal const string ModuleDirectory_Dashboard = ModuleDirectory_Plugins + "\\" + "Dashboard";
		/// <summary>
		/// Directory containing the assemblies for "DataCompare" module
		/// </summary>
		internal const string ModuleDirectory_DataCompare = ModuleDirectory_Plugins + "\\" + "DataCompare";
		/// <summary>
		/// Directory containing the assemblies for "DataGenerator" module
		/// </summary>
		internal const string ModuleDirectory_DataGenerator = ModuleDirectory_Plugins + "\\" + "DataGenerator";
		/// <summary>
		/// Directory containing the assemblies for "DatabaseMap" module
		/// </summary>
		internal const string ModuleDirectory_DatabaseMap = ModuleDirectory_Plugins + "\\" + "DatabaseMap";
		/// <summary>
		/// Directory containing the assemblies for "Developer" module
		/// </summary>
		internal const string ModuleDirectory_Developer = ModuleDirectory_Plugins + "\\" + "Developer";
		/// <summary>
		/// Directory containing the assemblies for "Diff" module
		/// </summary>
		internal const string ModuleDirectory_Diff = ModuleDirectory_Plugins + "\\" + "Diff";
		/// <summary>
		/// Directory containing the assemblies for "Server Discovery" module
		/// </summary>
		internal const string ModuleDirectory_ServerDiscovery = ModuleDirectory_Plugins + "\\" + "ServerDiscovery";
		/// <summary>
		/// Directory containing the assemblies for "Smart Grid" module
		/// </summary>
		internal const string ModuleDirectory_SmartGrid = ModuleDirectory_Plugins + "\\" + "SmartGrid";
		/// <summary>
		/// Directory containing the assemblies for "SQL Management Studio" module
		/// </summary>
		internal const string ModuleDirectory_SSMSInstallation = "SSMSInstallation";
		/// <summary>
		/// Directory containing the assemblies for "Testing" module
		/// </summary>
		internal const string ModuleDirectory_Testing = ModuleDirectory_Plugins + "\\" + "Testing";
		/// <summary>
		/// Directory containing the assemblies for "Version Control" module
		/// </summary>
		internal const string ModuleDirectory_VersionControl = ModuleDirectory_Plugins + "\\" + "VersionControl";
		/// <summary>
		/// Directory containing the assemblies for "Workflow" module
		/// </summary>
		internal const string ModuleDirectory_Workflow = ModuleDirectory_Plugins + "\\" + "Workflow";
		/// <summary>
		/// Directory containing the assemblies for "Schema Compare" module
		/// </summary>
		internal const string ModuleDirectory_SchemaCompare = ModuleDirectory_Plugins + "\\" + "SchemaCompare";
		/// <summary>
		/// Directory containing the assemblies with "Smoke Tests" for Schema Compare
		/// </summary>
		internal const string ModuleDirectory_SchemaCompare_SmokeTests = ModuleDirectory_SchemaCompare + "\\" + "SmokeTests";

		/// <summary>
		/// DB directory
		/// </summary>
		internal const string ModuleDirectory_DB2 = Toad.ToadWideDirectories.ModuleDirectory_Plugins + "\\" + "DB2";
		/// <summary>
		/// Directory containing the assemblies for "DB2 Compare" module
		/// </summary>
		internal const string ModuleDirectory_DB2_Compare = ModuleDirectory_DB2 + "\\" + "Compare";
		/// <summary>
		/// Directory containing the assemblies for "DB2 Compare" module
		/// </summary>
		internal const string ModuleDirectory_DB2_Compare_Smoke = ModuleDirectory_DB2_Compare + "\\" + "Smoke";
		/// <summary>
		/// Directory containing the assemblies for "DB2 Data Generator" module
		/// </summary>
		internal const string ModuleDirectory_DB2_DataGenerator = ModuleDirectory_DB2_Compare + "\\" + "DataGenerator";
		/// <summary>
		/// Directory containing the assemblies for "DB2 Schema Migration" module
		/// </summary>
		internal const string ModuleDirectory_DB2_Migration = ModuleDirectory_DB2_Compare + "\\" + "Migration";
		/// <summary>
		/// Directory containing the assemblies for "DB2 Schema Compare" module
		/// </summary>
		internal const string ModuleDirectory_DB2_SchemaCompare = ModuleDirectory_DB2_Compare + "\\" + "Schema";
		/// <summary>
		/// The cloud database directory.
		/// </summary>
		internal const string ModuleDirectory_CloudDB = ModuleDirectory_Plugins + "\\" + "CloudDB";
		/// <summary>
		/// Directory containing the assemblies for Local DB modules
		/// </summary>
		internal const string ModuleDirectory_LocalDB = ModuleDirectory_Plugins + "\\" + "LocalDB";
		/// <summary>
		/// Directory containing the assemblies for MySQL modules
		/// </summary>
		internal const string ModuleDirectory_MySQL = ModuleDirectory_Plugins + "\\" + "MySQL";
		/// <summary>
		/// Directory containing the assemblies for MySQL "Compare" module
		/// </summary>
		internal const string ModuleDirectory_MySQL_Compare = ModuleDirectory_MySQL + "\\" + "Compare";
		/// <summary>
		/// Directory containing the assemblies for Odbc modules
		/// </summary>
		internal const string ModuleDirectory_Odbc = ModuleDirectory_Plugins + "\\" + "Odbc";
		/// <summary>
		/// Directory containing the assemblies for Oracle modules
		/// </summary>
		internal const string ModuleDirectory_Oracle = ModuleDirectory_Plugins + "\\" + "Oracle";
		/// <summary>
		/// Directory containing the assemblies for Postgres modules
		/// </summary>
		internal const string ModuleDirectory_Postgres = ModuleDirectory_Plugins + "\\" + "Postgres";
		/// <summary>
		/// The SAP Hana modules.
		/// </summary>
		internal const string ModuleDirectory_SAP = ModuleDirectory_Plugins + "\\" + "SAP";
		/// <summary>
		/// Directory containing the assemblies for SQL Server modules
		/// </summary>
		internal const string ModuleDirectory_SqlServer = ModuleDirectory_Plugins + "\\" + "SqlServer";
		/// <summary>
		/// Directory containing the assemblies for SQL Server "Server Compare" module
		/// </summary>
		internal const string ModuleDirectory_SqlServer_ServerCompare = ModuleDirectory_SqlServer + "\\" + "ServerCompare";
		/// <summary>
		/// Directory containing the assemblies for SQL Server "Log Reader" module
		/// </summary>
		internal const string ModuleDirectory_SqlServer_LogReader = ModuleDirectory_SqlServer + "\\" + "LogReader";
		/// <summary>
		/// Directory containing the assemblies for Teradata modules.
		/// </summary>
		internal const string ModuleDirectory_Teradata = ModuleDirectory_Plugins + "\\" + "Teradata";
	}
}
