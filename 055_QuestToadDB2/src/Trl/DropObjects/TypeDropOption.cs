/*
 * Drop options for a type, inheriting the Restrict flag and adding a Drop dependent flag.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Trl.DropObjects
{
	public sealed class TypeDropOption : RestrictDropOption
	{
		[GlobalizedCategory("Drop Options"), GlobalizedName("Drop dependent"),
		 GlobalizedDescription("Drop dependent database objects")]
		public bool DropDependent { get; set; }
	}
}
