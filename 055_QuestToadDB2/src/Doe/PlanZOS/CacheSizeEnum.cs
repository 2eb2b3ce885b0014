/*
 * Plan cache-size choices, each carrying its size only as a label string, not as its integer
 * value.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Doe.PlanZOS
{
	public enum CacheSizeEnum : int
	{
		[GlobalizedNameAttribute( "Default" )]
		Default = 0,

		/// <summary>
		/// Values count on from Default = 0, so the integer is not the size. Cache0 is 1 and
		/// Cache1024 is 5, and the label equals 256 times (value minus 1); for Cache1024 that is
		/// 256 × 4 = 1024. Cache4096 is 17.
		/// </summary>
		[GlobalizedNameAttribute( "0" )]
		Cache0,

		[GlobalizedNameAttribute( "256" )]
		Cache256,

		[GlobalizedNameAttribute( "512" )]
		Cache512,

		[GlobalizedNameAttribute( "768" )]
		Cache768,

		[GlobalizedNameAttribute( "1024" )]
		Cache1024,

		[GlobalizedNameAttribute( "1280" )]
		Cache1280,

		[GlobalizedNameAttribute( "1536" )]
		Cache1536,

		[GlobalizedNameAttribute( "1792" )]
		Cache1792,

		[GlobalizedNameAttribute( "2048" )]
		Cache2048,

		[GlobalizedNameAttribute( "2304" )]
		Cache2304,

		[GlobalizedNameAttribute( "2560" )]
		Cache2560,

		[GlobalizedNameAttribute( "2816" )]
		Cache2816,

		[GlobalizedNameAttribute( "3072" )]
		Cache3072,

		[GlobalizedNameAttribute( "3328" )]
		Cache3328,

		[GlobalizedNameAttribute( "3584" )]
		Cache3584,

		[GlobalizedNameAttribute( "3840" )]
		Cache3840,

		[GlobalizedNameAttribute( "4096" )]
		Cache4096
	}
}
