/*
 * Three labelled procedure data-access choices. ModifiesSQLData comes first, so it is 0 and the
 * default.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum ProcDataAccessSQLEnum : int
	{
		[GlobalizedNameAttribute( "Modifies SQL Data" )]
		ModifiesSQLData,

		[GlobalizedNameAttribute( "Reads SQL Data" )]
		ReadsSQLData,

		[GlobalizedNameAttribute( "Contains SQL" )]
		ContainsSQL
	}
}
