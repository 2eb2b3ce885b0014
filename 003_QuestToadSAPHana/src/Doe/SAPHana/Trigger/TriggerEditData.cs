using Quest.Toad.SAPHana.Trl.SAPHana.Trigger;
using Quest.Toad.Trl;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Trigger
{
    /// <summary>
    /// What the trigger editor keeps besides its controls: the trigger's name and its transition
    /// variables (row or table, NEW and OLD names).
    /// </summary>
    public class TriggerEditData
    {
        public TriggerEditData(ITrl trl)
        {
            TransitionCollection = new TriggerTransitionCollection();
            VariableType = TransitionVariableType.NONE;
            TriggerTrl trigger = trl as TriggerTrl;
            Name = trigger != null ? trigger.Name : string.Empty;
        }

        public string Name { get; set; }

        public TransitionVariableType VariableType { get; set; }

        public TriggerTransitionCollection TransitionCollection { get; private set; }

        /// <summary>
        /// Reads the REFERENCING clause of an existing trigger; null (no clause) leaves NONE.
        /// </summary>
        public void LoadReferencing(TriggerTransition transition)
        {
            TransitionCollection.Clear();
            if (transition == null)
            {
                VariableType = TransitionVariableType.NONE;
                return;
            }
            VariableType = transition.IsTableTransition ? TransitionVariableType.TABLE : TransitionVariableType.ROW;
            if (!string.IsNullOrEmpty(transition.NewTransitionName))
                TransitionCollection.Add(new TriggerTransitionItem { Type = TransitionType.NEW, Name = transition.NewTransitionName });
            if (!string.IsNullOrEmpty(transition.OldTransitionName))
                TransitionCollection.Add(new TriggerTransitionItem { Type = TransitionType.OLD, Name = transition.OldTransitionName });
        }
    }
}
