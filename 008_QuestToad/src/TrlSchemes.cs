/*
 * Holds string scheme identifiers as constants, one for each database or data source kind that the
 * name lists.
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
        internal const string Odbc = "odbc";
        internal const string Oracle = "oracle";
        internal const string PostgreSQL = "postgres";
        /// <summary>
        /// Public, unlike most entries here, and its value is capitalized rather than all
        /// lowercase.
        /// </summary>
        public const string SybaseASE = "Sybase";//Sybase Adaptive Server Enterprise
        internal const string SybaseIQ = "IQ";
        public const string SybaseSqlAnywhere = "SQLAnywhere";
        /// <summary>
        /// Its value contains a space, unlike the other scheme names.
        /// </summary>
        internal const string SapHana = "SAP Hana";
        internal const string SqlServer = "sqlserver";
        internal const string Teradata = "teradata";
    }
}
