/*
 * Column datatype kinds: the four labelled kinds take values 0 to 3, and Standard is appended as 4
 * with no label.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Table
{
	public enum ColumnDatatypeEnum : int
	{
		[GlobalizedNameAttribute( "System" )]
		System,

		[GlobalizedNameAttribute( "UDDT" )]
		UDDT,

		[GlobalizedNameAttribute( "Structured" )]
		Structured,

		[GlobalizedNameAttribute( "Referenced" )]
		Referenced,
		// names the DB2 plug-in uses
		Standard,
	}
}
