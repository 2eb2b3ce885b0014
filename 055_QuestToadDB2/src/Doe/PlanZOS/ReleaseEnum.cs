/*
 * Labelled release choices; Commit is 0 here but 1 in the SubroutineZOS ReleaseEnum.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.PlanZOS
{
	public enum ReleaseEnum : int
	{
		[GlobalizedNameAttribute( "Commit" )]
		Commit,

		[GlobalizedNameAttribute( "Deallocate" )]
		Deallocate
	}
}
