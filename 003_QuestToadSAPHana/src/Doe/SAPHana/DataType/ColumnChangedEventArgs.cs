using System;

namespace Quest.Toad.SAPHana.Doe.SAPHana.DataType
{
    /// <summary>
    /// Event arguments which encapsulate information about what property was changed.
    /// </summary>
    public sealed class ColumnChangedEventArgs : EventArgs
    {
        private readonly ColumnProperties columnProperties;
        private readonly ColumnChangeEnum change;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="columnProperties">Changed properties of the column.</param>
        /// <param name="change">The property that was changed.</param>
        public ColumnChangedEventArgs(ColumnProperties columnProperties, ColumnChangeEnum change)
        {
            this.change = change;
            this.columnProperties = columnProperties;
        }

        public ColumnProperties ColumnProperties
        {
            get { return (columnProperties); }
        }

        public ColumnChangeEnum Change
        {
            get { return (change); }
        }
    }
}
