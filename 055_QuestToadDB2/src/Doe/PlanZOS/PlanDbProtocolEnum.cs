/*
 * Two protocol enums: DBProtocolEnumV10 holds only DRDA, and DBProtocolEnum adds Private as 1.
 * DRDA is 0 in both.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.PlanZOS
{
	public enum DBProtocolEnumV10 : int
	{
		[GlobalizedNameAttribute( "DRDA" )]
		DRDA
	}

	public enum DBProtocolEnum : int
	{
		[GlobalizedNameAttribute( "DRDA" )]
		DRDA,

		[GlobalizedNameAttribute( "Private" )]
		Private
	}
}
