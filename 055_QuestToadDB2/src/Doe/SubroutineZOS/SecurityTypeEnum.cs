/*
 * Labelled security types: DB2 0, User 1 and Definer 2.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum SecurityTypeEnum : int
	{
		[GlobalizedNameAttribute( "DB2" )]
		DB2,

		[GlobalizedNameAttribute( "USER" )]
		User,

		[GlobalizedNameAttribute( "DEFINER" )]
		Definer
	}
}
