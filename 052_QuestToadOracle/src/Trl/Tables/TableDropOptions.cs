/*
 * Carries the two choices for dropping a table, purge and cascade constraints, as localized
 * properties for a property grid. Purge is offered only when ShowPurge has been set true
 * beforehand, because the property filter hides it otherwise. Every other property is always
 * shown.
 */
using System.ComponentModel;

using Quest.Toad.GlobalizedProperties;

namespace Quest.Toad.Oracle.Trl.Tables
{
	public sealed class TableDropOptions : GlobalizedObject
	{
		private bool
			purge,
			cascadeConstraints,
			showPurge;

		[GlobalizedCategory("Drop Options")]
		[GlobalizedName("Purge")]
		[GlobalizedDescription("Purge drop")]
		public bool Purge { get { return purge; } set { purge = value; } }

		[GlobalizedCategory("Drop Options")]
		[GlobalizedName("CascadeConstraints")]
		[GlobalizedDescription("Cascade Constraints")]
		public bool CascadeConstraints { get { return cascadeConstraints; } set { cascadeConstraints = value; } }

		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			switch (property.Name)
			{
				case "Purge":
					return this.showPurge;
				default:
					return true;
			}
		}
		
		/// <summary>
		/// Write-only and kept out of the grid itself.
		/// </summary>
		[Browsable(false)]
		public bool ShowPurge { set { this.showPurge = value; } }
	}
}
