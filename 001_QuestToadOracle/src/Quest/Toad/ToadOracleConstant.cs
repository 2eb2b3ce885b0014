namespace Quest.Toad
{
   /// <summary>
   /// Provider names used as identifiers. Several of them contain spaces, so the exact strings must
   /// be matched when comparing.
   /// </summary>
   internal static class DbProviders
   {
      internal const string Access = "Access";
      internal const string CloudDB = "Cloud Database";
      /// <summary>
      /// Internal constant representing the Toad TeamServer provider.
      /// </summary>
      internal const string TeamServer = "TeamServer";
      /// <summary>
      /// Internal constant representing the Toad DB2 provider.
      /// </summary>
      internal const string DB2 = "DB2";
      /// <summary>
      /// Internal constant representing the Toad DB2 for z/OS provider.
      /// </summary>
      internal const string DB2ZOS = "DB2ZOS";

      internal const string Excel = "Excel";
      internal const string LocalDB = "Local Storage";

      /// <summary>
      /// Internal constant representing the Toad MySQL provider.
      /// </summary>
      internal const string MySQL = "MySQL";
      /// <summary>
      /// Internal constant representing the Toad Odbc providers.
      /// </summary>
      internal const string Odbc = "Odbc";
      /// <summary>
      /// Internal constant representing the Toad Oracle provider.
      /// </summary>
      internal const string Oracle = "Oracle";
      /// <summary>
      /// Internal constant representing the Toad PostgreSQL provider.
      /// </summary>
      internal const string PostgreSQL = "PostgreSQL";

      /// <summary>
      /// Internal constant representing the Toad Sybase provider.
      /// </summary>
      internal const string Sybase = "Sybase";

      /// <summary>
      /// ASE
      /// </summary>
      internal const string SybaseASE = "ASE";
      /// <summary>
      /// IQ
      /// </summary>
      internal const string SybaseIQ = "IQ";
      /// <summary>
      /// SQL Anywhere
      /// </summary>
      internal const string SybaseSqlAnywhere = "SQLAnywhere";

      /// <summary>
      /// Same value as TrlSchemes.SapHana.
      /// </summary>
      internal const string SapHana = "SAP Hana";

      /// <summary>
      /// Internal constant representing the Toad SQL Server provider.
      /// </summary>
      internal const string SqlServer = "SqlServer";
      /// <summary>
      /// Internal constant representing the Toad SQL Azure provider.
      /// </summary>
      internal const string SqlAzure = "SqlAzure";
      internal const string SqlAzureDW = "SqlAzureDW";
      internal const string SqlAzureManagedInstance = "SqlAzureManagedInstance";
      /// <summary>
      /// Internal constant representing the Toad SQL Server PDW provider.
      /// </summary>
      internal const string SqlServerPDW = "PDW";

      /// <summary>
      /// Internal constant representing the Toad Teradata provider.
      /// </summary>
      internal const string Teradata = "Teradata";
      /// <summary>
      /// Internal constant representing the Toad Text CSV provider.
      /// </summary>
      internal const string TextCsv = "TextCsv";
   }

   /// <summary>
   /// Build-wide flags and version labels.
   /// </summary>
   internal static class ToadWideConstants
   {
      /// <summary>
      /// Set to true to force the version name to say BETA and set the expiration date
      /// Note: This constant is manually changed as we prepare new betas.
      /// </summary>
      internal const bool IsBeta = false;

      /// <summary>
      /// Date beta expires.
      /// </summary>
      internal const long BetaDate = 0;

      /// <summary>
      /// Represents the build number of the TOAD branch, ex: '177' or '241'
      /// </summary>
      internal const string BranchBuild = "360";

      /// <summary>
      /// Version label text only, not a number that can be parsed.
      /// </summary>
      internal const string DevExpressVersion = "v18.2";
   }

   /// <summary>
   /// Folder paths relative to the install folder, using Windows backslashes.
   /// </summary>
   internal static class ToadWideDirectories
   {
      internal const string ModuleDirectory_Plugins = "Plugins";
      /// <summary>
      /// The directory where the Core Toad plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_Core = "Plugins\\Core";
      /// <summary>
      /// The directory where the Job Management plugin is installed.
      /// </summary>
      internal const string ModuleDirectory_JobManagement = "Plugins\\Core\\JobManagement";
      /// <summary>
      /// The directory where the SQL Tuning plugin is installed.
      /// </summary>
      internal const string ModuleDirectory_SQLTuning = "Plugins\\Core\\SQL Tuning";

      /// <summary>
      /// The directory for 64 bit modules.
      /// </summary>
      internal const string ModuleDirectory_64bit = "";
      /// <summary>
      /// The directory where the Analytics plugin is installed by the ToadSetupProject.
      /// </summary>
      internal const string ModuleDirectory_Analytics = "Plugins\\TDP2Analytics";
      /// <summary>
      /// The directory where the Automation plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_Automation = "Plugins\\Automation";
      /// <summary>
      /// The directory where the Dashboard plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_Dashboard = "Plugins\\Dashboard";
      /// <summary>
      /// The directory where the DataCompare plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_DataCompare = "Plugins\\DataCompare";
      /// <summary>
      /// The directory where the DataGenerator plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_DataGenerator = "Plugins\\DataGenerator";
      /// <summary>
      /// The directory where the Database Painter plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_DatabaseMap = "Plugins\\DatabaseMap";
      /// <summary>
      /// The directory where the Developer plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_Developer = "Plugins\\Developer";
      /// <summary>
      /// The directory where the Diff plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_Diff = "Plugins\\Diff";
      /// <summary>
      /// The directory where the Server Discovery plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_ServerDiscovery = "Plugins\\ServerDiscovery";
      /// <summary>
      /// The directory where the SmartGrid plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_SmartGrid = "Plugins\\SmartGrid";
      /// <summary>
      /// The only entry that does not live under Plugins.
      /// </summary>
      internal const string ModuleDirectory_SSMSInstallation = "SSMSInstallation";
      /// <summary>
      /// The directory where the Testing plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_Testing = "Plugins\\Testing";
      /// <summary>
      /// The directory where the VersionControl plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_VersionControl = "Plugins\\VersionControl";
      /// <summary>
      /// The directory where the Workflow plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_Workflow = "Plugins\\Workflow";

      /// <summary>
      /// The directory where the Schema plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_SchemaCompare = "Plugins\\SchemaCompare";
      /// <summary>
      /// The directory where the Schema Smoke Tests plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_SchemaCompare_SmokeTests = "Plugins\\SchemaCompare\\SmokeTests";


      /// <summary>
      /// The directory where the DB2 plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_DB2 = "Plugins\\DB2";

      /// <summary>
      /// The directory where the DB2 Compare plugin is installed.
      /// </summary>
      internal const string ModuleDirectory_DB2_Compare = "Plugins\\DB2\\Compare";

      /// <summary>
      ///  The directory where the DB2 Compare smoke tests are installed.
      /// </summary>
      internal const string ModuleDirectory_DB2_Compare_Smoke = "Plugins\\DB2\\Compare\\Smoke";

      /// <summary>
      ///  The directory where the DB2 Data Generator plugin is installed.
      /// </summary>
      internal const string ModuleDirectory_DB2_DataGenerator = "Plugins\\DB2\\Compare\\DataGenerator";

      /// <summary>
      ///  The directory where the DB2 Migration plugin is installed.
      /// </summary>
      internal const string ModuleDirectory_DB2_Migration = "Plugins\\DB2\\Compare\\Migration";

      /// <summary>
      ///  The directory where the DB2 Schema Compare plugin is installed.
      /// </summary>
      internal const string ModuleDirectory_DB2_SchemaCompare = "Plugins\\DB2\\Compare\\Schema";

      /// <summary>
      /// The directory where the CloudDB plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_CloudDB = "Plugins\\CloudDB";

      /// <summary>
      /// The directory where the LocalDB plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_LocalDB = "Plugins\\LocalDB";

      /// <summary>
      /// The directory where the MySQL plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_MySQL = "Plugins\\MySQL";
      /// <summary>
      /// The directory where the MySQL Compare plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_MySQL_Compare = "Plugins\\MySQL\\Compare";
      /// <summary>
      /// The directory where the DataSource plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_Odbc = "Plugins\\Odbc";
      /// <summary>
      /// The directory where the Oracle plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_Oracle = "Plugins\\Oracle";

      /// <summary>
      /// The directory where the Postgres plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_Postgres = "Plugins\\Postgres";

      /// <summary>
      /// The directory where the SAP plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_SAP = "Plugins\\SAP";

      /// <summary>
      /// The directory where the Sql Server plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_SqlServer = "Plugins\\SqlServer";

      /// <summary>
      /// The directory where the Sql Server Server compare plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_SqlServer_ServerCompare = "Plugins\\SqlServer\\ServerCompare";

      /// <summary>
      /// The directory where the Sql Server Server Log Reader plugin is installed 
      /// </summary>
      internal const string ModuleDirectory_SqlServer_LogReader = "Plugins\\SqlServer\\LogReader";

      /// <summary>
      /// The directory where the Teradata plugin is installed by the TDP2SetupProject.
      /// </summary>
      internal const string ModuleDirectory_Teradata = "Plugins\\Teradata";
   }

   /// <summary>
   /// The connection string part of TRL
   /// </summary>
   internal static class TrlSchemes
   {
      /// <summary>
      /// Most schemes are lower case, but SybaseASE, SybaseIQ, SybaseSqlAnywhere and SapHana are
      /// mixed case. This matters wherever the schemes are compared case-sensitively.
      /// </summary>
      internal const string Access = "access";
      internal const string CloudDB = "cloud";
      /// <summary>
      /// The connection string part of TRL for Toad for DB2.
      /// </summary>
      internal const string DB2 = "db2";
      internal const string Excel = "excel";
      internal const string LocalDB = "localdb";
      internal const string LocalDbHetero = "heterodb";
      /// <summary>
      /// The connection string part of TRL for Toad for MySQL.
      /// </summary>
      internal const string MySQL = "mysql";
      /// <summary>
      /// The connection string part of TRL for Toad ODBC.
      /// </summary>
      internal const string Odbc = "odbc";
      /// <summary>
      /// The connection string part of TRL for Toad for Oracle.
      /// </summary>
      internal const string Oracle = "oracle";

      /// <summary>
      /// The connection string part of TRL for Toad for PostgreSQL.
      /// </summary>
      internal const string PostgreSQL = "postgres";
		/// <summary>
		/// Public, unlike its siblings. Its value differs from DbProviders.SybaseASE, which is
		/// "ASE".
		/// </summary>
		public const string SybaseASE = "Sybase";
      /// <summary>
      /// The connection string part of TRL for Toad for Sybase IQ.
      /// </summary>
      internal const string SybaseIQ = "IQ";
      public const string SybaseSqlAnywhere = "SQLAnywhere";
      
      internal const string SapHana = "SAP Hana";

      /// <summary>
      /// The connection string part of TRL for Toad for Sql Server.
      /// </summary>
      internal const string SqlServer = "sqlserver";
      /// <summary>
      /// The connection string part of TRL for Toad for Teradata.
      /// </summary>
      internal const string Teradata = "teradata";
   }
}
