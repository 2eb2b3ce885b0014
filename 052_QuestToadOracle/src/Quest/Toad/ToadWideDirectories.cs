namespace Quest.Toad
{
	/// <summary>
	/// Static class containing paths shared by all Toad projects.
	/// </summary>
	internal static class ToadWideDirectories
	{
		//********
		//*Plugins
		//********
		/// <summary>
		/// Relative directory of where all plugins directories are located.
		/// </summary>
		internal const string ModuleDirectory_Plugins = @"Plugins";
		/// <summary>
		/// Relative directory of where main backbone plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_Core = @"Plugins\Core";
		/// <summary>
		/// Relative directory of where job management plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_JobManagement = @"Plugins\Core\JobManagement";
		/// <summary>
		/// Relative directory of where sql tuning plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_SQLTuning = @"Plugins\Core\SQL Tuning";

		//********
		//*EDDA Hack
		//********

		internal const string ModuleDirectory_64bit = @"";

		//********
		//*Analytics
		//********

		/// <summary>
		/// Relative directory of where analytics' directories are located.
		/// </summary>
		internal const string ModuleDirectory_Analytics = @"Plugins\TDP2Analytics";

		/// <summary>
		/// Relative directory of where automation plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_Automation = @"Plugins\Automation";

		//********
		//*Cloud
		//********

		/// <summary>
		/// Relative directory of where dashboard plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_Dashboard = @"Plugins\Dashboard";

		//********
		//*Core
		//********

		internal const string ModuleDirectory_DataCompare = @"Plugins\DataCompare";
		/// <summary>
		/// Paths are relative and use Windows backslashes; they are meant to be joined to the
		/// install folder.
		/// </summary>
		internal const string ModuleDirectory_DataGenerator = @"Plugins\DataGenerator";
		internal const string ModuleDirectory_DatabaseMap = @"Plugins\DatabaseMap";
		internal const string ModuleDirectory_Developer = @"Plugins\Developer";
		internal const string ModuleDirectory_Diff = @"Plugins\Diff";
		internal const string ModuleDirectory_ServerDiscovery = @"Plugins\ServerDiscovery";

		internal const string ModuleDirectory_SmartGrid = @"Plugins\SmartGrid";
		/// <summary>
		/// Sits at the top level, outside the Plugins folder.
		/// </summary>
		internal const string ModuleDirectory_SSMSInstallation = @"SSMSInstallation";
		internal const string ModuleDirectory_Testing = @"Plugins\Testing";
		internal const string ModuleDirectory_VersionControl = @"Plugins\VersionControl";
		internal const string ModuleDirectory_Workflow = @"Plugins\Workflow";

		//********
		//*SQL Server
		//********

		/// <summary>
		/// Relative directory of where schema compare plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_SchemaCompare = @"Plugins\SchemaCompare";
		/// <summary>
		/// Nested under the SchemaCompare folder, so moving the parent moves this too.
		/// </summary>
		internal const string ModuleDirectory_SchemaCompare_SmokeTests = @"Plugins\SchemaCompare\SmokeTests";

		//********
		//*DB2
		//********

		/// <summary>
		/// Relative directory of Ibm DB2 plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_DB2 = @"Plugins\DB2";
		internal const string ModuleDirectory_DB2_Compare = @"Plugins\DB2\Compare";
		internal const string ModuleDirectory_DB2_Compare_Smoke = @"Plugins\DB2\Compare\Smoke";
		/// <summary>
		/// The DB2 data generator and migration folders sit under Compare, not directly under the
		/// DB2 folder.
		/// </summary>
		internal const string ModuleDirectory_DB2_DataGenerator = @"Plugins\DB2\Compare\DataGenerator";
		internal const string ModuleDirectory_DB2_Migration = @"Plugins\DB2\Compare\Migration";
		internal const string ModuleDirectory_DB2_SchemaCompare = @"Plugins\DB2\Compare\Schema";

		//********
		//*LocalDB
		//********
		/// <summary>
		/// Relative directory of CloudDB plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_CloudDB = @"Plugins\CloudDB";
		/// <summary>
		/// Relative directory of LocalDB plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_LocalDB = @"Plugins\LocalDB";

		//********
		//*MySQL
		//********
		/// <summary>
		/// Relative directory of MySQL plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_MySQL = @"Plugins\MySQL";
		internal const string ModuleDirectory_MySQL_Compare = @"Plugins\MySQL\Compare";

		//********
		//*ODBC
		//********

		/// <summary>
		/// Relative directory of ODBC plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_Odbc = @"Plugins\Odbc";

		//********
		//*Oracle
		//********

		/// <summary>
		/// Relative directory of Oracle plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_Oracle = @"Plugins\Oracle";

		//********
		//*Postgres
		//********

		/// <summary>
		/// Relative directory of Postgres plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_Postgres = @"Plugins\Postgres";

		//********
		//*SAP HANA
		//********

		/// <summary>
		/// Relative directory of Sap HANA plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_SAP = @"Plugins\SAP";

		//********
		//*SQL Server
		//********

		/// <summary>
		/// Relative directory of Sql Server plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_SqlServer = @"Plugins\SqlServer";
		/// <summary>
		/// Relative directory of Sql Server Compare plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_SqlServer_ServerCompare = @"Plugins\SqlServer\ServerCompare";
		/// <summary>
		/// Relative directory of Sql Server LogReader plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_SqlServer_LogReader = @"Plugins\SqlServer\LogReader";

		//********
		//*Teradata
		//********

		/// <summary>
		/// Relative directory of Teradata plugin's directories are located.
		/// </summary>
		internal const string ModuleDirectory_Teradata = @"Plugins\Teradata";
	}
}
