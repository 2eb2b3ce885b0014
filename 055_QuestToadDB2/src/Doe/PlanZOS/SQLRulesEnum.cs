/*
 * Two labelled SQL-rules choices, with DB2 as 0 and therefore the default.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.PlanZOS
{
	public enum SQLRulesEnum : int
	{
		[GlobalizedNameAttribute( "DB2" )]
		DB2,

		[GlobalizedNameAttribute( "STD" )]
		STD
	}
}
