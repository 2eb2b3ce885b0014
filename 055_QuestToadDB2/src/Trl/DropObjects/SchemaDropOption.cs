/*
 * Drop options for a schema, with one Drop dependent flag. On z/OS the flag starts true and the
 * grid shows it read-only, so it stays true. Elsewhere it starts false and can be edited.
 */
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.DB2.Trl.DropObjects
{
	public sealed class SchemaDropOption : GlobalizedObject
	{
		private readonly bool isZOS;

		public SchemaDropOption(bool isZOS)
		{
			this.isZOS = isZOS;
			//Set default value to true for ZOS
			if (this.isZOS)
			{
				DropDependent = true;
			}
		}

		[GlobalizedCategory("Drop Options"), GlobalizedName("Drop dependent"),
		 GlobalizedDescription("Drop dependent database objects")]
		public bool DropDependent { get; set; }

		protected override bool ForceReadOnly(PropertyDescriptor oProp)
		{
			if (oProp.Name == "DropDependent")
			{
				return isZOS;
			}
			else
			{
				return base.ForceReadOnly(oProp);
			}
		}
	}
}
