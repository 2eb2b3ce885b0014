/*
 * Assigns each database family a scheme string, mostly lowercase single words. SybaseASE,
 * SybaseIQ, SybaseSqlAnywhere and SapHana keep mixed case, and SapHana contains a space. SybaseASE
 * and SybaseSqlAnywhere are declared public, but the internal class still limits them to this
 * assembly.
 */
namespace Quest.Toad
{
    /// <summary>
    /// Specific values from TrlSchemes.pm, converted to C#
    /// </summary>
    internal static class TrlSchemes
    {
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
        public const string SybaseASE = "Sybase";
        internal const string SybaseIQ = "IQ";
        public const string SybaseSqlAnywhere = "SQLAnywhere";
        internal const string SapHana = "SAP Hana";
        internal const string SqlServer = "sqlserver";
        internal const string Teradata = "teradata";
    }
}
