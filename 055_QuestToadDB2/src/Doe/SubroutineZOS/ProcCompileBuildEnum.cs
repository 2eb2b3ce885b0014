/*
 * Labelled compile-build choices with no None member, so REBUILD is 0 and the default.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum ProcCompileBuildEnum : int
	{
		[GlobalizedNameAttribute( "REBUILD" )]
		REBUILD,

		[GlobalizedNameAttribute( "REBUILD_DEBUG" )]
		REBUILD_DEBUG,

		[GlobalizedNameAttribute( "REBIND" )]
		REBIND
	}
}
