/*
 * Three labelled stop-after choices: Continue 0 is labelled no, while Default 1 and Specified 2
 * are both labelled yes.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum StopAfterEnum : int
	{
		[GlobalizedNameAttribute( "No; Continue" )]
		Continue,

		[GlobalizedNameAttribute( "Yes; Use system default value" )]
		Default,

		[GlobalizedNameAttribute( "Yes; Use specified value" )]
		Specified
	}
}
