/*
 * Maps database plugins to the scheme names used in TRL addresses. Most values are lowercase, but
 * the Sybase, IQ, SQLAnywhere and SAP Hana entries keep mixed case, and one of them contains a
 * space, so any matching must use the exact text.
 */
namespace Quest.Toad
{
    /// <summary>
    /// This class holds TRL schemes, for each relevant database plugin.
    /// </summary>
    static class TrlSchemes
    {
        internal const string Access = "access";
        internal const string CloudDB = "cloud";
        internal const string DB2 = "db2";
        internal const string Excel = "excel";
        internal const string LocalDB = "localdb";
        /// <summary>
        /// Gives local storage its own second scheme, distinct from the plain local one.
        /// </summary>
        internal const string LocalDbHetero = "heterodb";
        internal const string MySQL = "mysql";
        internal const string Odbc = "odbc";
        internal const string Oracle = "oracle";
        internal const string PostgreSQL = "postgres";
        /// <summary>
        /// This value differs from the Sybase ASE entry in DbProviders, so the two classes cannot
        /// be swapped for each other when naming a provider.
        /// </summary>
        public const string SybaseASE = "Sybase";
        internal const string SybaseIQ = "IQ";
        public const string SybaseSqlAnywhere = "SQLAnywhere";
        internal const string SapHana = "SAP Hana";
        internal const string SqlServer = "sqlserver";
        internal const string Teradata = "teradata";
    }
}
