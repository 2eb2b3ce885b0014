/*
 * Immutable event data pairing a ConstraintProperties with the change made to it; it reuses
 * ColumnChangeEnum for the kind of change, and both values are set once in the constructor.
 */
using System;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Table
{
    public sealed class ConstraintChangedEventArgs : EventArgs
    {
        private readonly ConstraintProperties constraintProperties;
        private readonly ColumnChangeEnum change;
        public ConstraintChangedEventArgs(ConstraintProperties constraintProperties, ColumnChangeEnum change)
        {
            this.change = change;
            this.constraintProperties = constraintProperties;
        }

        public ConstraintProperties ConstraintProperties
        {
            get { return this.constraintProperties; }
        }

        public ColumnChangeEnum Change
        {
            get { return change; }
        }
    }
}
