/*
 * Labelled subroutine kinds in declared order; UnknownSubroutine is 0, so an unset value reads as
 * unknown.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum SpecificTypeEnum : int
	{
		[GlobalizedNameAttribute( "Unknown Subroutine type" )]
		UnknownSubroutine,

		[GlobalizedNameAttribute( "External scalar function" )]
		ExternalScalarFunction,

		[GlobalizedNameAttribute( "External table function" )]
		ExternalTableFunction,

		[GlobalizedNameAttribute( "SQL scalar function" )]
		SQLScalarFunction,

		[GlobalizedNameAttribute( "SQL table function" )]
		SQLTableFunction,

		[GlobalizedNameAttribute( "Sourced function" )]
		SourcedFunction,

		/// <summary>
		/// Functions take values 1 to 5 and procedures 6 to 8, but InlinedSQLScalarFunction, a
		/// function, is 9. A value range alone therefore doesn't separate functions from
		/// procedures.
		/// </summary>
		[GlobalizedNameAttribute( "External procedure" )]
		ExternalProcedure,

		[GlobalizedNameAttribute( "External SQL procedure" )]
		ExternalSQLProcedure,

		[GlobalizedNameAttribute( "Native SQL procedure" )]
		NativeSQLProcedure,

		[GlobalizedNameAttribute( "Inlined SQL scalar function" )]
		InlinedSQLScalarFunction
	}
}
