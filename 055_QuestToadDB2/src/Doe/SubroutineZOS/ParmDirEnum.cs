/*
 * Labelled parameter directions: Input 0, Output 1 and InOut 2.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum ParmDirEnum : int
	{
		[GlobalizedNameAttribute( "Input" )]
		Input,

		[GlobalizedNameAttribute( "Output" )]
		Output,

		[GlobalizedNameAttribute( "InOut" )]
		InOut
	}
}
