using System;

namespace Quest.Toad.SAP.Doe.SA.Table
{
    /// <summary>
    /// This args class is used for handling events
    /// that are raised when properties are changed on column panel. 
    /// </summary>
    public sealed class ColumnChangedEventArgs : EventArgs
    {
        private readonly ColumnProperties columnProperties;
        private readonly ColumnChangeEnum change;

        /// <summary>
        /// Immutable event data that carries the changed column and the kind of change made on the
        /// column panel.
        /// </summary>
        public ColumnChangedEventArgs(ColumnProperties columnProperties, ColumnChangeEnum change)
        {
            this.change = change;
            this.columnProperties = columnProperties;
        }

        /// <summary>
        /// This column properties that has changed. 
        /// </summary>
        public ColumnProperties ColumnProperties
        {
            get { return columnProperties; }
        }

        /// <summary>
        /// The change that has ocurred. 
        /// </summary>
        public ColumnChangeEnum Change
        {
            get { return change; }
        }
    }
}
