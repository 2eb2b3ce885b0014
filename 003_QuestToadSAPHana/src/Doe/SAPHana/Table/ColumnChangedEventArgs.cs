/*
 * Immutable event data pairing a column's ColumnProperties with the ColumnChangeEnum change made
 * to it, both fixed in the constructor.
 */
using System;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Table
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
            get { return this.columnProperties; }
        }

        public ColumnChangeEnum Change
        {
            get { return change; }
        }
    }
}
