/*
 * Five labelled function languages, Assemble 0 to Java 4. The first four have the same values as
 * in FuncLangETEnum, which lacks Java.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum FuncLangESEnum : int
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
		Java
	}
}
