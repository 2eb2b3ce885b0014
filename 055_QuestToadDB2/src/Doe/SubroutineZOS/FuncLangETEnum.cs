/*
 * Four labelled function languages, Assemble 0 to PLI 3, with the same values as in
 * FuncLangESEnum.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum FuncLangETEnum : int
	{
		[GlobalizedNameAttribute( "ASSEMBLE" )]
		Assemble,

		[GlobalizedNameAttribute( "C" )]
		C,

		[GlobalizedNameAttribute( "COBOL" )]
		Cobol,

		[GlobalizedNameAttribute( "PLI" )]
		PLI
	}
}
