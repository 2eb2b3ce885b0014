/*
 * Lists scheme names, one per kind of data source, as string constants. Most are lowercase single
 * words. The Sybase, IQ, SQLAnywhere and SAP Hana entries keep mixed case, and SAP Hana contains a
 * space.
 */
namespace Quest.Toad
{
    internal static class TrlSchemes
    {
        // Scheme definitions
        internal const string Access = "access";
        internal const string CloudDB = "cloud";
        internal const string DB2 = "db2";
        internal const string Excel = "excel";
        internal const string LocalDB = "localdb";
        internal const string LocalDbHetero = "heterodb";
        internal const string MySQL = "mysql";
        internal const string Odbc = "odbc";
        internal const string Oracle = "oracle";
        internal const string PostgreSQL = "postgres";
        /// <summary>
        /// This and SybaseSqlAnywhere are marked public, but the enclosing class is internal, so
        /// they are still reachable only within the assembly.
        /// </summary>
        public const string SybaseASE = "Sybase";
        internal const string SybaseIQ = "IQ";
        public const string SybaseSqlAnywhere = "SQLAnywhere";
        internal const string SapHana = "SAP Hana";
        internal const string SqlServer = "sqlserver"; // can't use "SqlServer" as scheme
        internal const string Teradata = "teradata";
    }
}
