/*
 * Four labelled isolation levels starting at RR = 1, so 0 names no member; UR is 4.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum IsolationEnum : int
	{
		[GlobalizedNameAttribute( "Repeatable read" )]
		RR = 1,

		[GlobalizedNameAttribute( "Read stability" )]
		RS,
		
		[GlobalizedNameAttribute( "Cursor stability" )]
		CS,

		[GlobalizedNameAttribute( "Uncommited read" )]
		UR
	}
}
