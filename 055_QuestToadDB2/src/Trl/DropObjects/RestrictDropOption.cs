/*
 * A property-grid option object holding a single Restrict flag for drop operations, under Drop
 * Options.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Trl.DropObjects
{
	public class RestrictDropOption : GlobalizedObject
	{
		public RestrictDropOption()
		{
		}

		[GlobalizedCategory("Drop Options"), GlobalizedName("Restrict"),
		 GlobalizedDescription("Restrict drop")]
		public bool Restrict { get; set; }
	}
}
