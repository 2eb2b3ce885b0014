/*
 * Scheme names for database kinds as constants, mostly lowercase. LocalDbHetero adds a heterodb
 * scheme that has no counterpart in DbProviders.
 */
using Quest.Toad;
using Quest.Toad.Diagnostics;
using Quest.Toad.Helpers;
using Quest.Toad.Exceptions;
using Quest.Toad.Resources;

namespace Quest.Toad
{
    internal static class TrlSchemes
    {
        #region Private Constants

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
        /// SybaseASE and SybaseSqlAnywhere are public, unlike the rest, but inside an internal
        /// class they are still limited to the assembly. SybaseASE holds Sybase here but ASE in
        /// DbProviders, so the two classes' values cannot stand in for each other.
        /// </summary>
        public const string SybaseASE = "Sybase";
        internal const string SybaseIQ = "IQ";
        public const string SybaseSqlAnywhere = "SQLAnywhere";
        internal const string SapHana = "SAP Hana";
        /// <summary>
        /// SqlServer is sqlserver here but SqlServer in DbProviders. Only the casing differs, which
        /// matters for any ordinal string comparison.
        /// </summary>
        internal const string SqlServer = "sqlserver";
        internal const string Teradata = "teradata";

        #endregion
    }
}
