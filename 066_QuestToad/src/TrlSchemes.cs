/*
 * Scheme identifiers, one per data source kind. Most are lowercase single words, but the Sybase,
 * IQ, SQLAnywhere and SAP Hana values use mixed case, and SAP Hana contains a space. Any
 * comparison against these values therefore depends on case and exact spelling.
 */
namespace Quest.Toad
{
    internal static class TrlSchemes
    {
        internal const string Access = "access";
        internal const string CloudDB = "cloud";
        internal const string DB2 = "db2";
        internal const string Excel = "excel";
        internal const string LocalDB = "localdb";
        internal const string LocalDbHetero = "heterodb";
        internal const string MySQL = "mysql";
        /// <summary>
        /// Declared public, but the enclosing class is internal, so it is still visible only inside
        /// the assembly.
        /// </summary>
        public const string SybaseASE = "Sybase"; // must match SybaseBrand.Sybase
        internal const string Odbc = "odbc";
        internal const string Oracle = "oracle";
        internal const string PostgreSQL = "postgres";
        internal const string SybaseIQ = "IQ";
        public const string SybaseSqlAnywhere = "SQLAnywhere";
        /// <summary>
        /// Contains a space, unlike the other scheme values.
        /// </summary>
        internal const string SapHana = "SAP Hana";
        internal const string SqlServer = "sqlserver";
        internal const string Teradata = "teradata";
    }
}
