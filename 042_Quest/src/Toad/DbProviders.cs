/*
 * Fixed provider identifier strings, held as internal constants so every part of the assembly
 * compares against one spelling. Most values read as plain platform names, but a few are short
 * codes or contain spaces, so callers should use the constant instead of retyping the text.
 */
namespace Quest.Toad
{
    internal static class DbProviders
    {
        internal const string Access = "Access";
        internal const string CloudDB = "Cloud Database";
        internal const string TeamServer = "TeamServer";
        internal const string DB2 = "DB2";
        internal const string DB2ZOS = "DB2ZOS";
        internal const string Excel = "Excel";
        internal const string LocalDB = "Local Storage";
        internal const string MySQL = "MySQL";
        internal const string Odbc = "Odbc";
        internal const string Oracle = "Oracle";
        internal const string PostgreSQL = "PostgreSQL";
        internal const string Sybase = "Sybase";
        /// <summary>
        /// These two values are bare short codes with no platform prefix, unlike the Sybase value
        /// above.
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
}
