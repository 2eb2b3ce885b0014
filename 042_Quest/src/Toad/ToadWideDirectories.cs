/*
 * Relative folder paths for each module, built from the Plugins root by string concatenation with
 * backslash separators, so nested modules follow their parent's constant. No value starts with a
 * separator. Most entries are built from another constant, but some repeat part of a path as a
 * literal.
 */
namespace Quest.Toad
{
    internal static class ToadWideDirectories
    {
        internal const string ModuleDirectory_Plugins = @"Plugins";
        /// <summary>
        /// Core sits under Plugins, and the next two folders sit under Core, e.g.
        /// Plugins\Core\JobManagement.
        /// </summary>
        internal const string ModuleDirectory_Core = ModuleDirectory_Plugins + @"\Core";
        internal const string ModuleDirectory_JobManagement = ModuleDirectory_Core + @"\JobManagement";
        /// <summary>
        /// The space in SQL Tuning is part of the folder name.
        /// </summary>
        internal const string ModuleDirectory_SQLTuning = ModuleDirectory_Core + @"\SQL Tuning";
        internal const string ModuleDirectory_64bit = "";
        internal const string ModuleDirectory_Analytics = ModuleDirectory_Plugins + @"\TDP2Analytics";
        internal const string ModuleDirectory_Automation = ModuleDirectory_Plugins + @"\Automation";
        internal const string ModuleDirectory_Dashboard = ModuleDirectory_Plugins + @"\Dashboard";
        internal const string ModuleDirectory_DataCompare = ModuleDirectory_Plugins + @"\DataCompare";
        internal const string ModuleDirectory_DataGenerator = ModuleDirectory_Plugins +@"\DataGenerator";
        internal const string ModuleDirectory_DatabaseMap = ModuleDirectory_Plugins + @"\DatabaseMap";
        internal const string ModuleDirectory_Developer = ModuleDirectory_Plugins + @"\Developer";
        internal const string ModuleDirectory_Diff = ModuleDirectory_Plugins + @"\Diff";
        internal const string ModuleDirectory_ServerDiscovery = ModuleDirectory_Plugins + @"\ServerDiscovery";
        internal const string ModuleDirectory_SmartGrid = ModuleDirectory_Plugins + @"\SmartGrid";
        /// <summary>
        /// This path is not built on Plugins, so this folder sits beside the Plugins folder instead
        /// of inside it.
        /// </summary>
        internal const string ModuleDirectory_SSMSInstallation = @"SSMSInstallation";
        internal const string ModuleDirectory_Testing = ModuleDirectory_Plugins + @"\Testing";
        internal const string ModuleDirectory_VersionControl = ModuleDirectory_Plugins + @"\VersionControl";
        internal const string ModuleDirectory_Workflow = ModuleDirectory_Plugins + @"\Workflow";
        internal const string ModuleDirectory_SchemaCompare = ModuleDirectory_Plugins + @"\SchemaCompare";
        internal const string ModuleDirectory_SchemaCompare_SmokeTests = ModuleDirectory_SchemaCompare + @"\SmokeTests";
        internal const string ModuleDirectory_DB2 = ModuleDirectory_Plugins + @"\DB2";
        internal const string ModuleDirectory_DB2_Compare = ModuleDirectory_DB2 + @"\Compare";
        /// <summary>
        /// Three levels below Plugins: Plugins\DB2\Compare\Smoke.
        /// </summary>
        internal const string ModuleDirectory_DB2_Compare_Smoke = ModuleDirectory_DB2_Compare + @"\Smoke";
        /// <summary>
        /// These three write \Compare themselves instead of using ModuleDirectory_DB2_Compare, so
        /// changing that constant does not move them.
        /// </summary>
        internal const string ModuleDirectory_DB2_DataGenerator = ModuleDirectory_DB2 + @"\Compare\DataGenerator";
        internal const string ModuleDirectory_DB2_Migration = ModuleDirectory_DB2 + @"\Compare\Migration";
        internal const string ModuleDirectory_DB2_SchemaCompare = ModuleDirectory_DB2 + @"\Compare\Schema";
        internal const string ModuleDirectory_CloudDB = ModuleDirectory_Plugins + @"\CloudDB";
        internal const string ModuleDirectory_LocalDB = ModuleDirectory_Plugins + @"\LocalDB";
        internal const string ModuleDirectory_MySQL = ModuleDirectory_Plugins + @"\MySQL";
        /// <summary>
        /// Built from Plugins with a literal MySQL segment, so it does not follow
        /// ModuleDirectory_MySQL if that value changes.
        /// </summary>
        internal const string ModuleDirectory_MySQL_Compare = ModuleDirectory_Plugins + @"\MySQL\Compare";
        internal const string ModuleDirectory_Odbc = ModuleDirectory_Plugins + @"\Odbc";
        internal const string ModuleDirectory_Oracle = ModuleDirectory_Plugins + @"\Oracle";
        internal const string ModuleDirectory_Postgres = ModuleDirectory_Plugins + @"\Postgres";
        internal const string ModuleDirectory_SAP = ModuleDirectory_Plugins + @"\SAP";
        internal const string ModuleDirectory_SqlServer = ModuleDirectory_Plugins + @"\SqlServer";
        /// <summary>
        /// Like the MySQL compare path, both SqlServer subfolders repeat the SqlServer segment as a
        /// literal instead of using ModuleDirectory_SqlServer.
        /// </summary>
        internal const string ModuleDirectory_SqlServer_ServerCompare = ModuleDirectory_Plugins + @"\SqlServer\ServerCompare";
        internal const string ModuleDirectory_SqlServer_LogReader = ModuleDirectory_Plugins + @"\SqlServer\LogReader";
        internal const string ModuleDirectory_Teradata = ModuleDirectory_Plugins + @"\Teradata";
    }
}
