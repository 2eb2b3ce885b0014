/*
 * Three labelled concurrent-access-resolution choices: Blank 0, so an unset value is Blank, then
 * WaitForOutcome 1 and UseCurrentlyCommitted 2.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.PlanZOS
{
	public enum ConcurrentAccessResolutionEnum : int
	{
		[GlobalizedNameAttribute( "" )]
		Blank,

		[GlobalizedNameAttribute( "Wait for outcome" )]
		WaitForOutcome,

		[GlobalizedNameAttribute( "Use currently committed" )]
		UseCurrentlyCommitted
	}
}
