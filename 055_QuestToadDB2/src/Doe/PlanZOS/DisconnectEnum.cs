/*
 * Three labelled disconnect choices numbered 0 to 2 in declared order, so Explicit is the default.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.PlanZOS
{
	public enum DisconnectEnum : int
	{
		[GlobalizedNameAttribute( "Explicit" )]
		Explicit,

		[GlobalizedNameAttribute( "Automatic" )]
		Automatic,

		[GlobalizedNameAttribute( "Conditional" )]
		Conditional
	}
}
