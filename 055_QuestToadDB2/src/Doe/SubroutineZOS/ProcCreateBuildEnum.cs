/*
 * Labelled create-build choices, None 0 to BUILD_DEBUG 2. NONE aliases None, so the two names
 * share the value 0.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum ProcCreateBuildEnum : int
	{
		[GlobalizedNameAttribute( "None" )]
		None,

		[GlobalizedNameAttribute( "BUILD" )]
		BUILD,

		[GlobalizedNameAttribute( "BUILD_DEBUG" )]
		BUILD_DEBUG,
		// names the DB2 plug-in uses
		NONE = None,
	}
}
