/*
 * Drop options for a variable, with one Drop dependent flag shown under Drop Options in a property
 * grid.
 */
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Trl.DropObjects
{
	public sealed class VariableDropOption : GlobalizedObject
	{
		[GlobalizedCategory("Drop Options"), GlobalizedName("Drop dependent"),
		 GlobalizedDescription("Drop dependent database objects")]
		public bool DropDependent { get; set; }
	}
}
