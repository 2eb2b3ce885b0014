/*
 * Drop options for a table, shown in a property grid. DropRule is hidden from the grid and
 * defaults to "N". While it is "N", PropertyFilter hides Restrict Override, and any other value
 * shows it. Every other property is always shown.
 */
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.VS;

namespace Quest.Toad.DB2.Trl.DropObjects
{
	public sealed class TableDropOption : GlobalizedObject
	{
		public TableDropOption()
		{
		}

		/// <summary>
		/// The filter reads this field each time it runs, so a change to DropRule affects the next
		/// filtering pass.
		/// </summary>
		private string droprule = "N";

		[Browsable(false)]
		public string DropRule
		{
			get { return droprule; }
			set { droprule = value; }
		}

		[GlobalizedCategory("Drop Options"), GlobalizedName("Hierarchy"),
		 GlobalizedDescription("Hierarchical drop")]
		public bool Hierarchy { get; set; }


		[GlobalizedCategory("Drop Options"), GlobalizedName("Restrict Override"),
		 GlobalizedDescription("Override Restrict on Drop setting)")]
		public bool OverrideRestrictDrop { get; set; }

		[GlobalizedCategory("Drop Options"), GlobalizedName("Drop dependent"),
		 GlobalizedDescription("Drop dependent database objects")]
		public bool DropDependent { get; set; }

		protected override bool PropertyFilter(PropertyDescriptor oProp)
		{
			if (oProp.Name == "OverrideRestrictDrop")
			{
				if (droprule == "N")
				{
					return false;
				}
			}
			return true;
		}
	}
}
