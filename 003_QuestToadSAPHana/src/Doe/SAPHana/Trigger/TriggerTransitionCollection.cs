using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Quest.Toad.SAPHana.Doe.SAPHana.Trigger
{
    /// <summary>
    /// The transition variables of a trigger, scripted as the REFERENCING list, for example
    /// "NEW ROW newrow, OLD ROW oldrow" or "NEW TABLE AS newtab".
    /// </summary>
    public class TriggerTransitionCollection : BindingList<TriggerTransitionItem>
    {
        /// <summary>
        /// The list after REFERENCING; empty for NONE or when no variable has a name.
        /// </summary>
        public string GetReferencingSql(TransitionVariableType variableType)
        {
            if (variableType == TransitionVariableType.NONE)
                return string.Empty;

            List<string> parts = new List<string>();
            foreach (TriggerTransitionItem item in this.Where(i => !string.IsNullOrEmpty(i.Name)))
            {
                parts.Add(variableType == TransitionVariableType.ROW
                    ? string.Format("{0} ROW {1}", item.Type, item.Name)
                    : string.Format("{0} TABLE AS {1}", item.Type, item.Name));
            }
            return string.Join(", ", parts);
        }
    }
}
