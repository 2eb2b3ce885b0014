/*
 * Labelled size units numbered Bytes 0 to Gigabytes 3; Column follows as 4 with no label.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum SizeTypeEnum : int
	{
		[GlobalizedNameAttribute( "Bytes" )]
		Bytes,

		[GlobalizedNameAttribute( "Kilobytes" )]
		Kilobytes,

		[GlobalizedNameAttribute( "Megabytes" )]
		Megabytes,

		[GlobalizedNameAttribute( "Gigabytes" )]
		Gigabytes,
		// names the DB2 plug-in uses
		Column,
	}
}
