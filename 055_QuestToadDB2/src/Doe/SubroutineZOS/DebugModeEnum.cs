/*
 * Labelled debug modes: Default is 0, then Disallow 1, Allow 2 and Disable 3.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum DebugModeEnum : int
	{
		[GlobalizedNameAttribute( "Default" )]
		Default,

		[GlobalizedNameAttribute( "Disallow" )]
		Disallow,

		[GlobalizedNameAttribute( "Allow" )]
		Allow,

		[GlobalizedNameAttribute( "Disable" )]
		Disable
	}
}
