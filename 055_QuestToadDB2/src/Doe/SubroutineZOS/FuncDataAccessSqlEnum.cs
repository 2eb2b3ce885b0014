/*
 * Three labelled data-access choices. ReadsSQLData 0 and ContainsSQL 1 match DataAccessExtEnum,
 * but ModifiesSQLData is 2 here.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum FuncDataAccessSqlEnum : int
	{
		[GlobalizedNameAttribute( "Reads SQL Data" )]
		ReadsSQLData,

		[GlobalizedNameAttribute( "Contains SQL" )]
		ContainsSQL,

		[GlobalizedNameAttribute( "Modifies SQL Data" )]
		ModifiesSQLData
	}
}
