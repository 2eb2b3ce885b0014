/*
 * Event data that pairs a constraint's property set with the kind of change, using the same
 * ColumnChangeEnum as column events; both are set at construction and read-only.
 */
using System;

namespace Quest.Toad.Odbc.Doe.Table
{
	public sealed class ConstraintChangedEventArgs : System.EventArgs
	{
		public ConstraintChangedEventArgs(ConstraintProperties constraintProperties, ColumnChangeEnum change)
		{
			this.change = change;
			this.constraintProperties = constraintProperties;
		}

		private readonly ConstraintProperties constraintProperties;
		public ConstraintProperties ConstraintProperties
		{
			get
			{
				return constraintProperties;
			}
		}

		private readonly ColumnChangeEnum change;
		public ColumnChangeEnum Change
		{
			get
			{
				return change;
			}
		}
	}
}
