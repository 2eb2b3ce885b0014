namespace Quest.Toad
{
	/// <summary>
	/// This file contains parameters (controls pre-build attributes for target product) service constants wide Toad application code.
	/// Assemblies:
	/// ToadGeneral(C) , Quest.ToadCommunication
	/// </summary>
	internal static class ToadWideDirectories
	{
		/// <summary>
		/// Generic directory names
		/// </summary>
		internal const string ModuleDirectory_Plugins = "Plugins";
		/// <summary>
		/// Subdirectories are built by concatenation with a backslash, so they are relative to the
		/// install directory, e.g. Plugins\Core\JobManagement.
		/// </summary>
		internal const string ModuleDirectory_Core = ModuleDirectory_Plugins + "\\Core";
		internal const string ModuleDirectory_JobManagement = ModuleDirectory_Core + "\\JobManagement";
		internal const string ModuleDirectory_SQLTuning = ModuleDirectory_Core + "\\SQL Tuning";
		/// <summary>
		/// Empty so that joining it into a path adds no 64-bit level.
		/// </summary>
		internal const string ModuleDirectory_64bit = "";	// Work around until plugins manager supports specifying 64/32 bit separately
															// to handle when the plugins are moved between x32 and x64 versions
		internal const string ModuleDirectory_Analytics = ModuleDirectory_Plugins + "\\TDP2Analytics";
		internal const string ModuleDirectory_Automation = ModuleDirectory_Plugins + "\\Automation";
		internal const string ModuleDirectory_Dashboard = ModuleDirectory_Plugins + "\\Dashboard";
		internal const string ModuleDirectory_DataCompare = ModuleDirectory_Plugins + "\\DataCompare";
		internal const string ModuleDirectory_DataGenerator = ModuleDirectory_Plugins + "\\DataGenerator";
		internal const string ModuleDirectory_DatabaseMap = ModuleDirectory_Plugins + "\\DatabaseMap";
		internal const string ModuleDirectory_Developer = ModuleDirectory_Plugins + "\\Developer";
		internal const string ModuleDirectory_Diff = ModuleDirectory_Plugins + "\\Diff";
		internal const string ModuleDirectory_ServerDiscovery = ModuleDirectory_Plugins + "\\ServerDiscovery";
		internal const string ModuleDirectory_SmartGrid = ModuleDirectory_Plugins + "\\SmartGrid";
		/// <summary>
		/// Unlike the others this one is not under Plugins.
		/// </summary>
		internal const string ModuleDirectory_SSMSInstallation = "SSMSInstallation";
		internal const string ModuleDirectory_Testing = ModuleDirectory_Plugins + "\\Testing";
		internal const string ModuleDirectory_VersionControl = ModuleDirectory_Plugins + "\\VersionControl";
		internal const string ModuleDirectory_Workflow = ModuleDirectory_Plugins + "\\Workflow";

		/// <summary>
		/// Global Compare directory names
		/// </summary>
		internal const string ModuleDirectory_SchemaCompare = ModuleDirectory_Plugins + "\\SchemaCompare";
		/// <summary>
		/// Example: Plugins\SchemaCompare\SmokeTests.
		/// </summary>
		internal const string ModuleDirectory_SchemaCompare_SmokeTests = ModuleDirectory_SchemaCompare + "\\SmokeTests";

		/// <summary>
		/// DB2 directory names
		/// </summary>
		internal const string ModuleDirectory_DB2 = ModuleDirectory_Plugins + "\\DB2";
		internal const string ModuleDirectory_DB2_Compare = ModuleDirectory_DB2 + "\\Compare";
		internal const string ModuleDirectory_DB2_Compare_Smoke = ModuleDirectory_DB2_Compare + "\\Smoke";
		/// <summary>
		/// These sit under the DB2 Compare folder, e.g. Plugins\DB2\Compare\DataGenerator, not
		/// directly under DB2.
		/// </summary>
		internal const string ModuleDirectory_DB2_DataGenerator = ModuleDirectory_DB2_Compare + "\\DataGenerator";
		internal const string ModuleDirectory_DB2_Migration = ModuleDirectory_DB2_Compare + "\\Migration";
		internal const string ModuleDirectory_DB2_SchemaCompare = ModuleDirectory_DB2_Compare + "\\Schema";

		/// <summary>
		/// Cloud DB directory names
		/// </summary>
		internal const string ModuleDirectory_CloudDB = ModuleDirectory_Plugins + "\\CloudDB";

		/// <summary>
		/// Local DB directory names
		/// </summary>
		internal const string ModuleDirectory_LocalDB = ModuleDirectory_Plugins + "\\LocalDB";
		

		/// <summary>
		/// MySQL directory names
		/// </summary>
		internal const string ModuleDirectory_MySQL = ModuleDirectory_Plugins + "\\MySQL";
		/// <summary>
		/// Example: Plugins\MySQL\Compare.
		/// </summary>
		internal const string ModuleDirectory_MySQL_Compare = ModuleDirectory_MySQL + "\\Compare";

        /// <summary>
        /// ODBC directory names
        /// </summary>
        internal const string ModuleDirectory_Odbc = ModuleDirectory_Plugins + "\\Odbc";

        /// <summary>
        /// Oracle directory names
        /// </summary>
        internal const string ModuleDirectory_Oracle = ModuleDirectory_Plugins + "\\Oracle";

        /// <summary>
        /// Postgres directory names
        /// </summary>
        internal const string ModuleDirectory_Postgres = ModuleDirectory_Plugins + "\\Postgres";

        /// <summary>
        /// SAP directory names
        /// </summary>
        internal const string ModuleDirectory_SAP = ModuleDirectory_Plugins + "\\SAP";

        /// <summary>
        /// SqlServer directory names
        /// </summary>
        internal const string ModuleDirectory_SqlServer = ModuleDirectory_Plugins + "\\SqlServer";
		/// <summary>
		/// Example: Plugins\SqlServer\ServerCompare.
		/// </summary>
		internal const string ModuleDirectory_SqlServer_ServerCompare = ModuleDirectory_SqlServer + "\\ServerCompare";
		internal const string ModuleDirectory_SqlServer_LogReader = ModuleDirectory_SqlServer + "\\LogReader";

		/// <summary>
		/// Teradata directory names
		/// </summary>
		internal const string ModuleDirectory_Teradata = ModuleDirectory_Plugins + "\\Teradata";
	}
}
