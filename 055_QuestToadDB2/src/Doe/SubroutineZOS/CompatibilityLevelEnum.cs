/*
 * Labelled compatibility levels: Default is 0, V10R1 is 1 and V11R1 is 2.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum CompatibilityLevelEnum : int
	{
		[GlobalizedNameAttribute( "Default" )]
		Default,

		[GlobalizedNameAttribute( "V10R1" )]
		V10R1,

		[GlobalizedNameAttribute( "V11R1" )]
		V11R1
	}
}
