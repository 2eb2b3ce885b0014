/*
 * Six labelled dynamic-rules choices for subroutines, numbered from 1 rather than 0.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum DynamicRulesEnum : int
	{
		/// <summary>
		/// Run = 1 leaves 0 undefined, so default(DynamicRulesEnum) names no member. Bind is 2, and
		/// the rest run up to InvokeRun at 6.
		/// </summary>
		[GlobalizedNameAttribute( "Run" )]
		Run = 1,

		[GlobalizedNameAttribute( "Bind" )]
		Bind,

		[GlobalizedNameAttribute( "DefineBind" )]
		DefineBind,

		[GlobalizedNameAttribute( "DefineRun" )]
		DefineRun,

		[GlobalizedNameAttribute( "InvokeBind" )]
		InvokeBind,

		[GlobalizedNameAttribute( "InvokeRun" )]
		InvokeRun
	}
}
