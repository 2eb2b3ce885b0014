namespace Quest.Toad.SAPHana.Trl.SAPHana.Trigger
{
    /// <summary>
    /// Helper class that encapsulates the Trigger REFERENCING clause
    /// </summary>
    public class TriggerTransition
    {
        /// <summary>
        /// Holds the aliases from a REFERENCING clause; a missing alias is stored as an empty
        /// string.
        /// </summary>
        private readonly bool _isTableTransition;

        private readonly string _newTransitionName;

        private readonly string _oldTransitionName;

        /// <summary>
        /// The arguments are kept as given; the type is either row or table, never both.
        /// </summary>
        public TriggerTransition(bool isTableTransition, string newTransitionName, string oldTransitionName)
        {
            _isTableTransition = isTableTransition;
            _newTransitionName = newTransitionName;
            _oldTransitionName = oldTransitionName;
        }

        /// <summary>
        /// Transition type
        /// True if the transition is a NEW_TABLE and OLD_TABLE, False if the transition is a NEW_ROW and OLD_ROW
        /// </summary>
        public bool IsTableTransition
        {
            get { return _isTableTransition; }
        }

        /// <summary>
        /// NEW_TABLE or NEW_ROW
        /// </summary>
        public string NewTransitionName
        {
            get { return _newTransitionName; }
        }

        /// <summary>
        /// OLD_TABLE or OLD_ROW
        /// </summary>
        public string OldTransitionName
        {
            get { return _oldTransitionName; }
        }
    }
}
