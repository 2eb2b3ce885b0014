/*
 * Four labelled data-access choices, ReadsSQLData 0 through ModifiesSQLData 3. ModifiesSQLData is
 * 2 in FuncDataAccessSqlEnum and 0 in ProcDataAccessSQLEnum, so map these enums by name, not by
 * integer.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum DataAccessExtEnum : int
	{
		[GlobalizedNameAttribute( "Reads SQL Data" )]
		ReadsSQLData,

		[GlobalizedNameAttribute( "Contains SQL" )]
		ContainsSQL,

		[GlobalizedNameAttribute( "No SQL" )]
		NoSQL,

		[GlobalizedNameAttribute( "Modifies SQL Data" )]
		ModifiesSQLData
	}
}
