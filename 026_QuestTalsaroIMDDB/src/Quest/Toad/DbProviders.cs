/*
 * Holds provider names as compile-time string constants; because they are const, each value is
 * copied into referencing code at build time, so callers must be rebuilt after a change.
 */
using System.Diagnostics.CodeAnalysis;

namespace Quest.Toad
{
    #pragma warning disable 1591

    [ExcludeFromCodeCoverage]
    static class DbProviders
    {
        /// <summary>
        /// Several values contain spaces and the Sybase variants use short codes, so compare them
        /// as exact strings.
        /// </summary>
        internal const string
            Access = "Access",
            CloudDB = "Cloud Database",
            TeamServer = "TeamServer",
            DB2 = "DB2",
            DB2ZOS = "DB2ZOS",
            Excel = "Excel",
            LocalDB = "Local Storage",
            MySQL = "MySQL",
            Odbc = "Odbc",
            Oracle = "Oracle",
            PostgreSQL = "PostgreSQL",
            Sybase = "Sybase",
            SybaseASE = "ASE",
            SybaseIQ = "IQ",
            SybaseSqlAnywhere = "SQLAnywhere",
            SapHana = "SAP Hana",
            SqlServer = "SqlServer",
            SqlAzure = "SqlAzure",
            SqlAzureDW = "SqlAzureDW",
            SqlAzureManagedInstance = "SqlAzureManagedInstance",
            SqlServerPDW = "PDW",
            Teradata = "Teradata",
            TextCsv = "TextCsv";
    }

    #pragma warning restore 1591
}
