/*
 * Plan dynamic rules: Run is 0 here, unlike the SubroutineZOS enum of the same name, where Run is
 * 1.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.PlanZOS
{
	public enum DynamicRulesEnum : int
	{
		[GlobalizedNameAttribute( "Run" )]
		Run,

		[GlobalizedNameAttribute( "Bind" )]
		Bind
	}
}
