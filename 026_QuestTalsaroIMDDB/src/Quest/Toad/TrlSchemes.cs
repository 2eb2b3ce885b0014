/*
 * Scheme names for each data source kind, mostly lower-case, held as constants in an internal
 * static class. SybaseASE and SybaseSqlAnywhere are declared public, but the enclosing class is
 * internal, so they are no more reachable from outside the assembly than the rest.
 */
using System.Diagnostics.CodeAnalysis;

namespace Quest.Toad
{
    #pragma warning disable 1591

    [ExcludeFromCodeCoverage]
    static class TrlSchemes
    {
        internal const string
            Access = "access",
            CloudDB = "cloud",
            DB2 = "db2",
            Excel = "excel",
            LocalDB = "localdb",
            LocalDbHetero = "heterodb",
            MySQL = "mysql",
            Odbc = "odbc",
            Oracle = "oracle",
            PostgreSQL = "postgres";
        public const string SybaseASE = "Sybase";
        internal const string SybaseIQ = "IQ";
        public const string SybaseSqlAnywhere = "SQLAnywhere";
        internal const string
            SapHana = "SAP Hana",
            SqlServer = "sqlserver",
            Teradata = "teradata";
    }

    #pragma warning restore 1591
}
