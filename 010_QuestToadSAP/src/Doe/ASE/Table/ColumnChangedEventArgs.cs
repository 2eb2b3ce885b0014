/*
 * Event data that pairs a changed column's properties with the kind of change; both are fixed when
 * it is constructed and are read-only after that.
 */
using System;

namespace Quest.Toad.SAP.Doe.ASE.Table
{
	public sealed class ColumnChangedEventArgs : EventArgs
	{
		private readonly ColumnProperties columnProperties;
		private readonly ColumnChangeEnum change;

		public ColumnChangedEventArgs(ColumnProperties columnProperties, ColumnChangeEnum change)
		{
			this.change = change; 
			this.columnProperties = columnProperties;			
		}

		public ColumnProperties ColumnProperties
		{
			get
			{
				return columnProperties;
			}
		}

		public ColumnChangeEnum Change
		{
			get
			{
				return change;
			}
		}
	}
}
