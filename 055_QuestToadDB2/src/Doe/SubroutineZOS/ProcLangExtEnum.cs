/*
 * Six labelled procedure languages, Assemble 0 to Rexx 5. The first five have the same values as
 * in FuncLangESEnum, and Rexx is added as 5.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum ProcLangExtEnum : int
	{
		[GlobalizedNameAttribute( "ASSEMBLE" )]
		Assemble,

		[GlobalizedNameAttribute( "C" )]
		C,

		[GlobalizedNameAttribute( "COBOL" )]
		Cobol,

		[GlobalizedNameAttribute( "PLI" )]
		PLI,

		[GlobalizedNameAttribute( "JAVA" )]
		Java,

		[GlobalizedNameAttribute( "REXX" )]
		Rexx
	}
}
