/*
 * Labelled varchar forms: NULTERM is 0 and STRUCTURE is 1.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum VarcharEnum : int
	{
		[GlobalizedNameAttribute( "NULTERM" )]
		NULTERM,

		[GlobalizedNameAttribute( "STRUCTURE" )]
		STRUCTURE
	}
}
