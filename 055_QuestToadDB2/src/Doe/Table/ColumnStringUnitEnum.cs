/*
 * Labelled string units: the member None is 0 yet carries the label Default, followed by Octets 1
 * up to CodeUnits32 3.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.Table
{
	public enum ColumnStringUnitEnum : int
	{
		[GlobalizedNameAttribute( "Default" )]
		None,

		[GlobalizedNameAttribute( "Octets" )]
		Octets,

		[GlobalizedNameAttribute( "Code Units 16" )]
		CodeUnits16,

		[GlobalizedNameAttribute( "Code Units 32" )]
		CodeUnits32
	}
}
