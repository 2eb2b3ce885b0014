/*
 * Carries one constraint and the kind of change made to it, as ColumnChangeEnum, to event
 * handlers; both values are fixed at construction, are not checked for null, and are only readable
 * afterwards.
 */
namespace Quest.Toad.SAP.Doe.ASE.Table {
    public sealed class ConstraintChangedEventArgs : System.EventArgs {
        private readonly ConstraintProperties constraintProperties;

        private readonly ColumnChangeEnum change;

        public ConstraintChangedEventArgs(ConstraintProperties constraintProperties, ColumnChangeEnum change) {
            this.change = change;
            this.constraintProperties = constraintProperties;
        }

        public ConstraintProperties ConstraintProperties {
            get {
                return constraintProperties;
            }
        }

        public ColumnChangeEnum Change {
            get {
                return change;
            }
        }
    }
}
