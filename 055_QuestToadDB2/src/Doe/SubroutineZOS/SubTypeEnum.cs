/*
 * Labelled subtypes numbered None 0 to Mixed 3; Bytes 4 and Default 5 follow without labels.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum SubTypeEnum : int
	{
		[GlobalizedNameAttribute( "None" )]
		None,

		[GlobalizedNameAttribute( "BIT" )]
		Bit,

		[GlobalizedNameAttribute( "SBCS" )]
		SBCS,

		[GlobalizedNameAttribute( "MIXED" )]
		Mixed,
		// names the DB2 plug-in uses
		Bytes,
		Default,
	}
}
