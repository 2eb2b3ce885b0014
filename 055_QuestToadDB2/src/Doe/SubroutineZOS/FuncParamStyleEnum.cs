/*
 * Labelled function parameter styles: SQL is 0 and Java is 1.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum FuncParamStyleEnum : int
	{
		[GlobalizedNameAttribute( "SQL" )]
		SQL,

		[GlobalizedNameAttribute( "JAVA" )]
		Java
	}
}
