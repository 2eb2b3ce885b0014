/*
 * Lists install-relative module folders as verbatim strings with Windows backslash separators.
 * Most sit under Plugins; SSMSInstallation is the exception. Nested paths repeat their parent
 * prefix literally rather than being built from the parent constant, so renaming a folder such as
 * Plugins\DB2 means editing every constant that begins with it. Constant names do not always
 * mirror the path: ModuleDirectory_DB2_DataGenerator and ModuleDirectory_DB2_Migration both live
 * under Plugins\DB2\Compare. Because these are const fields, each use has the value fixed at
 * compile time.
 */
namespace Quest.Toad
{
  /// <summary>
  /// This is the collection Module Directories referenced throughout the product.
  /// </summary>
  internal static class ToadWideDirectories
  {
    #region Const Fields

    /// <summary>
    /// <c>Plugins</c>
    /// </summary>
    internal const string ModuleDirectory_Plugins = "Plugins";

    /// <summary>
    /// <c>Plugins\Core</c>
    /// </summary>
    internal const string ModuleDirectory_Core = @"Plugins\Core";

    /// <summary>
    /// <c>Plugins\Core\JobManagement</c>
    /// </summary>
    internal const string ModuleDirectory_JobManagement = @"Plugins\Core\JobManagement";

    /// <summary>
    /// <c>Plugins\Core\SQL Tuning</c>
    /// </summary>
    internal const string ModuleDirectory_SQLTuning = @"Plugins\Core\SQL Tuning";

    /// <summary>
    /// As a const, this value is compiled into every place that uses it, so a change reaches
    /// callers only when they are rebuilt.
    /// </summary>
    internal const string ModuleDirectory_64bit = @"";

    /// <summary>
    /// <c>Plugins\TDP2Analytics</c>
    /// </summary>
    internal const string ModuleDirectory_Analytics = @"Plugins\TDP2Analytics";

    /// <summary>
    /// <c>Plugins\Automation</c>
    /// </summary>
    internal const string ModuleDirectory_Automation = @"Plugins\Automation";

    /// <summary>
    /// <c>Plugins\Dashboard</c>
    /// </summary>
    internal const string ModuleDirectory_Dashboard = @"Plugins\Dashboard";

    /// <summary>
    /// <c>Plugins\DataCompare</c>
    /// </summary>
    internal const string ModuleDirectory_DataCompare = @"Plugins\DataCompare";

    /// <summary>
    /// <c>Plugins\DataGenerator</c>
    /// </summary>
    internal const string ModuleDirectory_DataGenerator = @"Plugins\DataGenerator";

    /// <summary>
    /// <c>Plugins\DatabaseMap</c>
    /// </summary>
    internal const string ModuleDirectory_DatabaseMap = @"Plugins\DatabaseMap";

    /// <summary>
    /// <c>Plugins\Developer</c>
    /// </summary>
    internal const string ModuleDirectory_Developer = @"Plugins\Developer";

    /// <summary>
    /// <c>Plugins\Diff</c>
    /// </summary>
    internal const string ModuleDirectory_Diff = @"Plugins\Diff";

    /// <summary>
    /// <c>Plugins\ServerDiscovery</c>
    /// </summary>
    internal const string ModuleDirectory_ServerDiscovery = @"Plugins\ServerDiscovery";

    /// <summary>
    /// <c>Plugins\SmartGrid</c>
    /// </summary>
    internal const string ModuleDirectory_SmartGrid = @"Plugins\SmartGrid";

    /// <summary>
    /// <c>SSMSInstallation</c>
    /// </summary>
    internal const string ModuleDirectory_SSMSInstallation = @"SSMSInstallation";

    /// <summary>
    /// <c>Plugins\Testing</c>
    /// </summary>
    internal const string ModuleDirectory_Testing = @"Plugins\Testing";

    /// <summary>
    /// <c>Plugins\VersionControl</c>
    /// </summary>
    internal const string ModuleDirectory_VersionControl = @"Plugins\VersionControl";

    /// <summary>
    /// <c>Plugins\Workflow</c>
    /// </summary>
    internal const string ModuleDirectory_Workflow = @"Plugins\Workflow";

    /// <summary>
    /// <c>Plugins\SchemaCompare</c>
    /// </summary>
    internal const string ModuleDirectory_SchemaCompare = @"Plugins\SchemaCompare";

    /// <summary>
    /// <c>Plugins\SchemaCompare\SmokeTests</c>
    /// </summary>
    internal const string ModuleDirectory_SchemaCompare_SmokeTests = @"Plugins\SchemaCompare\SmokeTests";

    /// <summary>
    /// <c>Plugins\DB2</c>
    /// </summary>
    internal const string ModuleDirectory_DB2 = @"Plugins\DB2";

    /// <summary>
    /// <c>Plugins\DB2\Compare</c>
    /// </summary>
    internal const string ModuleDirectory_DB2_Compare = @"Plugins\DB2\Compare";

    /// <summary>
    /// <c>Plugins\DB2\Compare\Smoke</c>
    /// </summary>
    internal const string ModuleDirectory_DB2_Compare_Smoke = @"Plugins\DB2\Compare\Smoke";

    /// <summary>
    /// <c>Plugins\DB2\Compare\DataGenerator</c>
    /// </summary>
    internal const string ModuleDirectory_DB2_DataGenerator = @"Plugins\DB2\Compare\DataGenerator";

    /// <summary>
    /// <c>Plugins\DB2\Compare\Migration</c>
    /// </summary>
    internal const string ModuleDirectory_DB2_Migration = @"Plugins\DB2\Compare\Migration";

    /// <summary>
    /// <c>Plugins\DB2\Compare\Schema</c>
    /// </summary>
    internal const string ModuleDirectory_DB2_SchemaCompare = @"Plugins\DB2\Compare\Schema";

    /// <summary>
    /// <c>Plugins\CloudDB</c>
    /// </summary>
    internal const string ModuleDirectory_CloudDB = @"Plugins\CloudDB";

    /// <summary>
    /// <c>Plugins\LocalDB</c>
    /// </summary>
    internal const string ModuleDirectory_LocalDB = @"Plugins\LocalDB";

    /// <summary>
    /// <c>Plugins\MySQL</c>
    /// </summary>
    internal const string ModuleDirectory_MySQL = @"Plugins\MySQL";

    /// <summary>
    /// <c>Plugins\MySQL\Compare</c>
    /// </summary>
    internal const string ModuleDirectory_MySQL_Compare = @"Plugins\MySQL\Compare";

    /// <summary>
    /// <c>Plugins\Odbc</c>
    /// </summary>
    internal const string ModuleDirectory_Odbc = @"Plugins\Odbc";

    /// <summary>
    /// <c>Plugins\Oracle</c>
    /// </summary>
    internal const string ModuleDirectory_Oracle = @"Plugins\Oracle";

    /// <summary>
    /// <c>Plugins\Postgres</c>
    /// </summary>
    internal const string ModuleDirectory_Postgres = @"Plugins\Postgres";

    /// <summary>
    /// <c>Plugins\SAP</c>
    /// </summary>
    internal const string ModuleDirectory_SAP = @"Plugins\SAP";

    /// <summary>
    /// <c>Plugins\SqlServer</c>
    /// </summary>
    internal const string ModuleDirectory_SqlServer = @"Plugins\SqlServer";

    /// <summary>
    /// <c>Plugins\SqlServer\ServerCompare</c>
    /// </summary>
    internal const string ModuleDirectory_SqlServer_ServerCompare = @"Plugins\SqlServer\ServerCompare";

    /// <summary>
    /// <c>Plugins\SqlServer\LogReader</c>
    /// </summary>
    internal const string ModuleDirectory_SqlServer_LogReader = @"Plugins\SqlServer\LogReader";

    /// <summary>
    /// <c>Plugins\Teradata</c>
    /// </summary>
    internal const string ModuleDirectory_Teradata = @"Plugins\Teradata";

    #endregion
  }
}
