/*
 * Labelled release choices starting at Commit = 1, so 0 names no member.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum ReleaseEnum : int
	{
		[GlobalizedNameAttribute( "Commit" )]
		Commit = 1,

		[GlobalizedNameAttribute( "Deallocate" )]
		Deallocate
	}
}
