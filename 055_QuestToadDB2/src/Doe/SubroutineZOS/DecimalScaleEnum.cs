/*
 * Decimal scale choices. None is 0 with a one-space label, and Scale1 to Scale9 take values 1 to
 * 9, matching their labels. Default is appended last as 10 and has no label.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum DecimalScaleEnum : int
	{
		[GlobalizedNameAttribute( " " )]
		None,

		[GlobalizedNameAttribute( "1" )]
		Scale1,

		[GlobalizedNameAttribute( "2" )]
		Scale2,

		[GlobalizedNameAttribute( "3" )]
		Scale3,

		[GlobalizedNameAttribute( "4" )]
		Scale4,

		[GlobalizedNameAttribute( "5" )]
		Scale5,

		[GlobalizedNameAttribute( "6" )]
		Scale6,

		[GlobalizedNameAttribute( "7" )]
		Scale7,

		[GlobalizedNameAttribute( "8" )]
		Scale8,

		[GlobalizedNameAttribute( "9" )]
		Scale9,
		// names the DB2 plug-in uses
		Default,
	}
}
