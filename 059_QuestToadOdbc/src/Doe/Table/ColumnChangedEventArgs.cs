/*
 * Event data that pairs a column's property set with the kind of change made to it, both fixed at
 * construction and exposed read-only.
 */
using System;

namespace Quest.Toad.Odbc.Doe.Table
{
	#region ColumnChangedEventArgs

	public sealed class ColumnChangedEventArgs : EventArgs
	{
		public ColumnChangedEventArgs(ColumnProperties columnProperties, ColumnChangeEnum change)
		{
			this.change = change;
			this.columnProperties = columnProperties;
		}

		private readonly ColumnProperties columnProperties;
		public ColumnProperties ColumnProperties
		{
			get
			{
				return columnProperties;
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

	#endregion
}
