/*
 * Two labelled acquire choices; Use is 0 and therefore the default value.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.PlanZOS
{
	public enum AcquireEnum : int
	{
		[GlobalizedNameAttribute( "Use" )]
		Use,

		[GlobalizedNameAttribute( "Allocate" )]
		Allocate
	}
}
