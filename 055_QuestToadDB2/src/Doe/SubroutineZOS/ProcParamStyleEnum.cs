/*
 * Four labelled procedure parameter styles: SQL 0, General 1, GeneralWNulls 2 and Java 3. In
 * FuncParamStyleEnum, Java is 1.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum ProcParamStyleEnum : int
	{
		[GlobalizedNameAttribute( "SQL" )]
		SQL,

		[GlobalizedNameAttribute( "General" )]
		General,

		[GlobalizedNameAttribute( "General with nulls" )]
		GeneralWNulls,

		[GlobalizedNameAttribute( "JAVA" )]
		Java
	}
}
