using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Quest.Toad.SAPHana.Trl.SAPHana.Trigger
{
    
    /// <summary>
    /// Ordered set of the events that fire a trigger, such as INSERT, UPDATE or DELETE.
    /// </summary>
    public class TriggerEventCollection : ObservableCollection<TriggerEvent>
    {
        /// <summary>
        /// trigger actions in the clause SQL format
        /// </summary>
        /// <remarks>
        /// Removes the trailing '|' and replaces all other '|' with 'OR'.
        /// For example: INSERT OR DELETE OR UPDATE
        /// </remarks>
        public string TriggerEventSql
        {
            get
            {
                // For INSERT and DELETE this builds " INSERT | DELETE |", which becomes " INSERT
                // OR DELETE " with its outer spaces kept; an empty collection gives "".
                string selectedTriggerEvents = this.Aggregate(string.Empty, (current, triggerEvent) => current + string.Format(" {0} |", triggerEvent));
                return selectedTriggerEvents.TrimEnd(new char[] { '|' })
                    .Replace("|", "OR");
            }
        }

        /// <summary>
        /// Used to populate the TriggerEvents.
        /// </summary>
        public void LoadTriggerEvents(string triggerEvents)
        {
            // Splitting on single spaces yields empty pieces for repeated spaces, and those are
            // skipped. Enum.Parse is case-sensitive and throws on any word that is not a
            // TriggerEvent name.
            foreach (string te in triggerEvents.Split(new char[] { ' ' }))
            {
                if (!string.IsNullOrEmpty(te))
                    Add((TriggerEvent)Enum.Parse(typeof(TriggerEvent), te));
            }
        }
    }
}
