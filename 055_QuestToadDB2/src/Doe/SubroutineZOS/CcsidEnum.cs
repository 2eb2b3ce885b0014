/*
 * Four labelled CCSID choices: Default 0, ASCII 1, EBCDIC 2, and Unicode 3 with the label UNICODE.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum CCSIDEnum : int
	{
		[GlobalizedNameAttribute( "Default" )]
		Default,

		[GlobalizedNameAttribute( "ASCII" )]
		ASCII,

		[GlobalizedNameAttribute( "EBCDIC" )]
		EBCDIC,

		[GlobalizedNameAttribute( "UNICODE" )]
		Unicode
	}
}
