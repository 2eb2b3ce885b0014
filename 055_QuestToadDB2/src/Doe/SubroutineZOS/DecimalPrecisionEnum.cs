/*
 * Labelled decimal precisions: Default is 0, Precison15 is 1 with label 15, and Precision31 is 2
 * with label 31.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.SubroutineZOS
{
	public enum DecimalPrecisionEnum : int
	{
		[GlobalizedNameAttribute( "Default" )]
		Default,

		[GlobalizedNameAttribute( "15" )]
		Precison15,

		[GlobalizedNameAttribute( "31" )]
		Precision31
	}
}
