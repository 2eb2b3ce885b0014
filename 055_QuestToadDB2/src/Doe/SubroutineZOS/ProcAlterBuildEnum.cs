/*
 * Labelled alter-build choices numbered None 0 to ALTER_REBIND 4. NONE aliases None, so both names
 * parse to 0, and which of the two names ToString returns for 0 is not guaranteed.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum ProcAlterBuildEnum : int
	{
		[GlobalizedNameAttribute( "None" )]
		None,

		[GlobalizedNameAttribute( "ALTER" )]
		ALTER,

		[GlobalizedNameAttribute( "ALTER_REBUILD" )]
		ALTER_REBUILD,

		[GlobalizedNameAttribute( "ALTER_REBUILD_DEBUG" )]
		ALTER_REBUILD_DEBUG,

		[GlobalizedNameAttribute( "ALTER_REBIND" )]
		ALTER_REBIND,
		// names the DB2 plug-in uses
		NONE = None,
	}
}
