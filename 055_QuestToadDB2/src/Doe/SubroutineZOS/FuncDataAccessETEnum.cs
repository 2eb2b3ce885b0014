/*
 * Three labelled data-access choices, ReadsSQLData 0, ContainsSQL 1 and NoSQL 2, with the same
 * values as the first three in DataAccessExtEnum.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum FuncDataAccessETEnum : int
	{
		[GlobalizedNameAttribute( "Reads SQL Data" )]
		ReadsSQLData,

		[GlobalizedNameAttribute( "Contains SQL" )]
		ContainsSQL,

		[GlobalizedNameAttribute( "No SQL" )]
		NoSQL
	}
}
