/*
 * Five labelled isolation levels, RR 0 through NC 4. The SubroutineZOS IsolationEnum starts RR at
 * 1 and lacks NC, so integers don't carry across between the two.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.PlanZOS
{
	public enum IsolationEnum : int
	{
		[GlobalizedNameAttribute( "Repeatable read" )]
		RR,

		[GlobalizedNameAttribute( "Read stability" )]
		RS,

		[GlobalizedNameAttribute( "Cursor stability" )]
		CS,

		[GlobalizedNameAttribute( "Uncommited read" )]
		UR,

		[GlobalizedNameAttribute( "No commit" )]
		NC
	}
}
