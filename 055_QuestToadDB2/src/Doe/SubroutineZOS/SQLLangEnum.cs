/*
 * A single labelled language member, SQL, with the value 0.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum SQLLangEnum : int
	{
		[GlobalizedNameAttribute( "SQL" )]
		SQL
	}
}
