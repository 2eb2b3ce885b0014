/*
 * Relative folder paths for the application's modules, mostly under Plugins. They use backslash
 * separators and carry no drive or root. Provider and tool modules each get their own subfolder,
 * and deeper nesting groups related parts, such as the DB2 compare, data generator, migration and
 * schema modules under Plugins\DB2\Compare.
 */
namespace Quest.Toad
{
    internal static class ToadWideDirectories
    {
        internal const string ModuleDirectory_Plugins = @"Plugins";

        /// <summary>
        /// Core modules sit under Plugins\Core, with job management and SQL tuning one level
        /// deeper. The tuning folder name contains a space, so paths built from it keep that space.
        /// </summary>
        internal const string ModuleDirectory_Core = @"Plugins\Core";
        internal const string ModuleDirectory_JobManagement = @"Plugins\Core\JobManagement";
        internal const string ModuleDirectory_SQLTuning = @"Plugins\Core\SQL Tuning";
        internal const string ModuleDirectory_64bit = @"";

        /// <summary>
        /// The folder name differs from the constant name; the value is what locates the folder.
        /// </summary>
        internal const string ModuleDirectory_Analytics = @"Plugins\TDP2Analytics";
        internal const string ModuleDirectory_Automation = @"Plugins\Automation";

        internal const string ModuleDirectory_Dashboard = @"Plugins\Dashboard";
        internal const string ModuleDirectory_DataCompare = @"Plugins\DataCompare";
        internal const string ModuleDirectory_DataGenerator = @"Plugins\DataGenerator";
        internal const string ModuleDirectory_DatabaseMap = @"Plugins\DatabaseMap";
        internal const string ModuleDirectory_Developer = @"Plugins\Developer";
        internal const string ModuleDirectory_Diff = @"Plugins\Diff";
        internal const string ModuleDirectory_ServerDiscovery = @"Plugins\ServerDiscovery";
        internal const string ModuleDirectory_SmartGrid = @"Plugins\SmartGrid";        
        /// <summary>
        /// Unlike the other module folders, this one is not under Plugins.
        /// </summary>
        internal const string ModuleDirectory_SSMSInstallation = @"SSMSInstallation";
        internal const string ModuleDirectory_Testing = @"Plugins\Testing";
        internal const string ModuleDirectory_VersionControl = @"Plugins\VersionControl";
        internal const string ModuleDirectory_Workflow = @"Plugins\Workflow";

        internal const string ModuleDirectory_SchemaCompare = @"Plugins\SchemaCompare";
        internal const string ModuleDirectory_SchemaCompare_SmokeTests = @"Plugins\SchemaCompare\SmokeTests";
        internal const string ModuleDirectory_DB2 = @"Plugins\DB2";
        internal const string ModuleDirectory_DB2_Compare = @"Plugins\DB2\Compare";
        internal const string ModuleDirectory_DB2_Compare_Smoke = @"Plugins\DB2\Compare\Smoke";
        /// <summary>
        /// Nested under Plugins\DB2\Compare, although the constant name mentions only DB2.
        /// </summary>
        internal const string ModuleDirectory_DB2_DataGenerator = @"Plugins\DB2\Compare\DataGenerator";
        internal const string ModuleDirectory_DB2_Migration = @"Plugins\DB2\Compare\Migration";
        internal const string ModuleDirectory_DB2_SchemaCompare = @"Plugins\DB2\Compare\Schema";
        /// <summary>
        /// Each provider has one folder directly under Plugins; MySQL, SQL Server and DB2 add
        /// subfolders for their compare and log tools.
        /// </summary>
        internal const string ModuleDirectory_CloudDB = @"Plugins\CloudDB";
        internal const string ModuleDirectory_LocalDB = @"Plugins\LocalDB";
        internal const string ModuleDirectory_MySQL = @"Plugins\MySQL";
        internal const string ModuleDirectory_MySQL_Compare = @"Plugins\MySQL\Compare";
        internal const string ModuleDirectory_Odbc = @"Plugins\Odbc";
        internal const string ModuleDirectory_Oracle = @"Plugins\Oracle";
        internal const string ModuleDirectory_Postgres = @"Plugins\Postgres";
        internal const string ModuleDirectory_SAP = @"Plugins\SAP";
        internal const string ModuleDirectory_SqlServer = @"Plugins\SqlServer";
        internal const string ModuleDirectory_SqlServer_ServerCompare = @"Plugins\SqlServer\ServerCompare";
        internal const string ModuleDirectory_SqlServer_LogReader = @"Plugins\SqlServer\LogReader";
        internal const string ModuleDirectory_Teradata = @"Plugins\Teradata";
    }
}
