/*
 * Event data that pairs a changed ConstraintProperties with a ColumnChangeEnum value describing
 * the change. Both are set once in the constructor and exposed read-only.
 */
using System;

namespace Quest.Toad.SAP.Doe.SA.Table
{
    public sealed class ConstraintChangedEventArgs : EventArgs
    {
        private readonly ConstraintProperties constraintProperties;
        private readonly ColumnChangeEnum change;

        /// <summary>
        /// The properties come first and the kind of change second, and both are stored without
        /// null checks.
        /// </summary>
        public ConstraintChangedEventArgs(ConstraintProperties constraintProperties, ColumnChangeEnum change)
        {
            this.change = change;
            this.constraintProperties = constraintProperties;
        }

        public ConstraintProperties ConstraintProperties
        {
            get { return constraintProperties; }
        }

        public ColumnChangeEnum Change
        {
            get { return change; }
        }
    }
}
