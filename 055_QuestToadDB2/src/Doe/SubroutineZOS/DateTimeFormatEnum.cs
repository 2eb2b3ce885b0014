/*
 * Six labelled date-time formats numbered 0 to 5 in declared order: Default, ISO, EUR, USA, JIS
 * and Local.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum DateTimeFormatEnum : int
	{
		[GlobalizedNameAttribute( "Default" )]
		Default,

		[GlobalizedNameAttribute( "ISO" )]
		ISO,

		[GlobalizedNameAttribute( "EUR" )]
		EUR,

		[GlobalizedNameAttribute( "USA" )]
		USA,

		[GlobalizedNameAttribute( "JIS" )]
		JIS,

		[GlobalizedNameAttribute( "Local" )]
		Local
	}
}
