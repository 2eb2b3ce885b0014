/*
 * Labelled program types: Default 0, Subroutine 1, and Mainroutine 2 with the label Main routine.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum ProgramTypeEnum : int
	{
		[GlobalizedNameAttribute( "Default" )]
		Default,

		[GlobalizedNameAttribute( "Subroutine" )]
		Subroutine,

		[GlobalizedNameAttribute( "Main routine" )]
		Mainroutine
	}
}
