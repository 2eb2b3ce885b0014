/*
 * Three switch choices labelled through GlobalizedNameAttribute; Default is 0, so an unset field
 * reads as Default.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.PackageZOS
{
	public enum SwitchEnum : int
	{
		[GlobalizedNameAttribute( "" )]
		Default,

		[GlobalizedNameAttribute( "Previous" )]
		Previous,

		[GlobalizedNameAttribute( "Original" )]
		Original
	}
}
