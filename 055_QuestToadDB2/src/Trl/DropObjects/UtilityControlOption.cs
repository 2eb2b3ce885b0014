/*
 * Describes one utility execution for a property grid in which only its priority can be changed.
 * The constructor fills the General fields, which ForceReadOnly makes read-only. NewPriority is
 * the single editable value. When MultiSelect is set, PropertyFilter hides every property except
 * NewPriority, so the grid shows only the new priority field.
 */
using System;
using System.ComponentModel;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.VS;

namespace Quest.Toad.DB2.Trl.DropObjects
{
	public sealed class UtilityControlOption : GlobalizedObject
	{
		private bool multiSelect;

		public UtilityControlOption(int id, int partition, string type, string priority) : base()
		{
			this.ID = id;
			this.Partition = partition;
			this.Type = type;
			this.CurrentPriority = priority;
		}

		[Browsable(false)]
		public bool MultiSelect
		{
			get { return multiSelect; }
			set { multiSelect = value; }
		}

		protected override bool PropertyFilter(PropertyDescriptor property)
		{
			// The property name comparison is ordinal and case-sensitive, so it must match
			// "NewPriority" exactly.
			if (multiSelect && !property.Name.Equals("NewPriority"))
			{
				return false;
			}

			return true;
		}

		protected override bool ForceReadOnly(PropertyDescriptor property)
		{
			if (property.Name.Equals("NewPriority"))
			{
				return false;
			}

			return true;
		}

		[GlobalizedCategory(" General"), GlobalizedName("ID"), PropertyOrder(1),
		 GlobalizedDescription("Utility execution ID")]
		public int ID { get; set; }

		[GlobalizedCategory(" General"), GlobalizedName("Partition"), PropertyOrder(2),
		 GlobalizedDescription("Utility execution partition")]
		public int Partition { get; set; }

		[GlobalizedCategory(" General"), GlobalizedName("Type"), PropertyOrder(3),
		 GlobalizedDescription("Utility type")]
		public string Type { get; set; }

		[GlobalizedCategory(" General"), GlobalizedName("Current priority"), PropertyOrder(4),
		 GlobalizedDescription("Current utility execution priority")]
		public string CurrentPriority { get; set; }


		/// <summary>
		/// The constructor does not set this property, so it starts at 0 until it is edited in the
		/// grid.
		/// </summary>
		[GlobalizedCategory("Control Options"), GlobalizedName("New priority"), PropertyOrder(1),
		 GlobalizedDescription("New utility execution priority"), PropertyChange(true)]
		public int NewPriority { get; set; }
	}
}
