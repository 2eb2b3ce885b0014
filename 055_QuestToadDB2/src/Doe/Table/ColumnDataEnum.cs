/*
 * Labelled column data choices numbered None 0 to SysDefault 4, where SysDefault carries the label
 * System Default.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Table
{
	public enum ColumnDataEnum : int
	{
		[GlobalizedNameAttribute( "None" )]
		None,

		[GlobalizedNameAttribute( "Identity" )]
		Identity,

		[GlobalizedNameAttribute( "Generated" )]
		Generated,

		[GlobalizedNameAttribute( "User Default" )]
		UserDefault,
		
		[GlobalizedNameAttribute( "System Default" )]
		SysDefault
	}
}
