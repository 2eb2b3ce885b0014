/*
 * Labelled generation modes: GeneratedAlways is 0 and GeneratedByDefault is 1.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Table
{
	public enum ColumnGeneratedTypeEnum : int
	{
		[GlobalizedNameAttribute( "Always" )]
		GeneratedAlways,

		[GlobalizedNameAttribute( "By Default" )]
		GeneratedByDefault
	}
}
