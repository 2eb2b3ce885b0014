/*
 * URI scheme names for TRL strings, one per provider; the Teradata TRL parser falls back to the
 * Teradata entry when no scheme is set. Most values are lower case. The Sybase, SQL Anywhere and
 * SAP Hana values keep mixed case, SAP Hana contains a space, and the two entries marked public
 * are visible outside the assembly.
 */
namespace Quest.Toad
{
    internal static class TrlSchemes
    {
        internal const string Access 				  = @"access";
        internal const string CloudDB 				= @"cloud";
        internal const string DB2 					  = @"db2";
        internal const string Excel 				  = @"excel";
        internal const string LocalDB				  = @"localdb";
        internal const string LocalDbHetero 	= @"heterodb";
        internal const string MySQL 				  = @"mysql";
        internal const string Odbc 					  = @"odbc";
        internal const string Oracle 				  = @"oracle";
        internal const string PostgreSQL 			= @"postgres";
        public const string SybaseASE 					= @"Sybase";
        internal const string SybaseIQ 				= @"IQ";
        public const string SybaseSqlAnywhere = @"SQLAnywhere";
			  internal const string SapHana   			= @"SAP Hana";
				internal const string SqlServer 			= @"sqlserver";
        internal const string Teradata 				= @"teradata";
    }
}
