/*
 * Models one DB2 workload work action: its name, owning work class, enabled flag, action type,
 * referenced object, histogram template names per activity measure, and a nested Threshold.
 * One-letter codes are decoded into this state through SetActionType and SetHistTemlate, and
 * SetActionType also derives the CollectAllPartitions flag. Clone makes a deep copy with its own
 * template dictionary and threshold, so the copy can be changed without touching the source.
 * Equals compares every setting except ActionName, and the work action set uses it to decide
 * whether an alter is needed.
 */
using System;
using System.Collections.Generic;
using System.Drawing.Design;
using DorleRia.Schema.Common.Pl;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.PlInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using Quest.Toad.GlobalizedProperties;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2WorkAction : ICloneable
    {
        #region Internal fields
        private string m_sActionName;
        private string m_sWorkClassName;
        private bool m_bEnable;
        private ActionTypeInd m_ActionType;
        private string m_sRefObject;
        /// <summary>
        /// Maps each histogram template kind to a histogram name. The constructor fills every kind,
        /// so a fresh action holds one entry per HistTemplInd value.
        /// </summary>
        private HistogramTemplates m_dictHistTeml = new HistogramTemplates();
        /// <summary>
        /// Created here so ThresholdFields is non-null after construction. The setter can still
        /// replace it, even with null, which Clone checks for.
        /// </summary>
        private Threshold m_Threshold = new Threshold();
        #endregion

        #region Constructor's
        /// <summary>
        /// Stores SYSDEFAULTHISTOGRAM under every HistTemplInd value, so a new action always has a
        /// full set of template entries. Both the action's and the threshold's CollectAllPartitions
        /// start true, though SetActionType later recomputes the action's own flag.
        /// </summary>
        public CNS2WorkAction()
        {
            //Init HistTeml with the system default histogram
            foreach (HistTemplInd histTemplInd in Enum.GetValues(typeof(HistTemplInd)))
                HistTeml.Add(histTemplInd, "SYSDEFAULTHISTOGRAM");
            ThresholdFields.CollectAllPartitions = true;
            CollectAllPartitions = true;
        }
        #endregion

        public string ActionName
        {
            get { return m_sActionName; }
            set { m_sActionName = value; }
        }
        
        public string WorkClassName
        {
            get { return m_sWorkClassName; }
            set { m_sWorkClassName = value; }
        }

        public bool Enable
        {
            get { return m_bEnable; }
            set { m_bEnable = value; }
        }

        public ActionTypeInd ActionType
        {
            get { return m_ActionType; }
            set { m_ActionType = value; }
        }

        public bool CollectAllPartitions { get; set; }

        public string RefObject
        {
            get { return m_sRefObject; }
            set { m_sRefObject = value; }
        }

        /// <summary>
        /// Read-only reference: callers change entries in place, and only Clone swaps in a
        /// different dictionary.
        /// </summary>
        public HistogramTemplates HistTeml
        {
            get { return m_dictHistTeml; }
        }

        public Threshold ThresholdFields
        {
            get { return m_Threshold; }
            set { m_Threshold = value; }
        }

        public void SetHistTemlate(string ch, string histName)
        {
            switch (ch)
            {
                case "C":
                    HistTeml[HistTemplInd.Activity_Estimatedcost] = histName;
                    break;
                case "L":
                    HistTeml[HistTemplInd.Activity_Lifetime] = histName;
                    break;
                case "Q":
                    HistTeml[HistTemplInd.Activity_Queuetime] = histName;
                    break;
                case "E":
                    HistTeml[HistTemplInd.Activity_Executetime] = histName;
                    break;
                case "I":
                    HistTeml[HistTemplInd.Activity_Interarrivaltime] = histName;
                    break;
                default:
                    break;
            }
        }

        public void SetActionType(char ch)
        {
            // Computed before the switch, so every call resets the flag, even for codes the switch
            // ignores. Five letters share a type with a partner letter (X with D, G with S, Y with
            // V, H with F, Z with W) and differ only in setting this flag. For example, 'X' gives
            // Collect_Activity_Data_With_Details with true, and 'D' gives the same type with
            // false.
            CollectAllPartitions = ch == 'H' || ch == 'G' || ch == 'Y' || ch == 'X' || ch == 'Z';
            switch (ch)
            {
                case 'M':
                    m_ActionType = ActionTypeInd.Map_Activity_Without_Nested;
                    break;
                case 'U':
                    m_ActionType = ActionTypeInd.Map_Activity_With_Nested;
                    break;
                case 'D':
                case 'X':
                    m_ActionType = ActionTypeInd.Collect_Activity_Data_With_Details;
                    break;
                case 'S':
                case 'G':
                    m_ActionType = ActionTypeInd.Collect_Activity_Data_With_Details_And_Section;
                    break;
                case 'V':
                case 'Y':
                    m_ActionType = ActionTypeInd.Collect_Activity_Data_With_Details_And_Values;
                    break;
                case 'F':
                case 'H':
                    m_ActionType = ActionTypeInd.Collect_Activity_Data_With_Details_And_Section_And_Values;
                    break;
                case 'E':
                    m_ActionType = ActionTypeInd.Collect_Aggregate_Activity_Data_Extended;
                    break;
                case 'B':
                    m_ActionType = ActionTypeInd.Collect_Aggregate_Activity_Data_Base;
                    break;
                case 'W':
                case 'Z':
                    m_ActionType = ActionTypeInd.Collect_Activity_Data_Without_Details;
                    break;
                case 'P':
                    m_ActionType = ActionTypeInd.Prevent_Execution;
                    break;
                case 'C':
                    m_ActionType = ActionTypeInd.Count_Activity;
                    break;
                case 'T':
                    m_ActionType = ActionTypeInd.When;
                    break;
                // An unknown code keeps the previous ActionType, but CollectAllPartitions has
                // already been set to false above.
                default:
                    break;
            }
        }

        #region Class Threshold
        /// <summary>
        /// Threshold settings owned by one work action. Clone and Equals both cover all seven of
        /// its properties.
        /// </summary>
        public class Threshold : ICloneable
        {
            #region Internal Fields
            private Int64 m_maxValue;
            private int m_queueSize;
            private bool m_bExecution;
            private ActionTypeInd m_thresholdActionType;
            private CNS2Threshold.PredicateInd m_thresholdPredicate;
            private int m_checkInterval;
            #endregion

            public int CheckInterval
            {
                get { return m_checkInterval; }
                set { m_checkInterval = value; }
            }

            public Int64 MaxValue
            {
                get { return m_maxValue; }
                set { m_maxValue = value; }
            }

            public int QueueSize
            {
                get { return m_queueSize; }
                set { m_queueSize = value; }
            }

            public bool Execution
            {
                get { return m_bExecution; }
                set { m_bExecution = value; }
            }

            public ActionTypeInd ThresholdActionType
            {
                get { return m_thresholdActionType; }
                set { m_thresholdActionType = value; }
            }

            public CNS2Threshold.PredicateInd ThresholdPredicate
            {
                get { return m_thresholdPredicate; }
                set { m_thresholdPredicate = value; }
            }

            public bool CollectAllPartitions { get; set; }

            #region ICloneable Members

            /// <summary>
            /// Field-by-field copy into a new instance, so later edits to either threshold do not
            /// affect the other's fields.
            /// </summary>
            public object Clone()
            {
                Threshold relResult = new Threshold();

                relResult.m_bExecution = m_bExecution;
                relResult.m_maxValue = m_maxValue;
                relResult.m_queueSize = m_queueSize;
                relResult.m_thresholdActionType = m_thresholdActionType;
                relResult.m_thresholdPredicate = m_thresholdPredicate;
                relResult.CollectAllPartitions = this.CollectAllPartitions;
                relResult.CheckInterval = this.CheckInterval;

                return relResult;
            }
            #endregion

            #region Compare
            /// <summary>
            /// Returns false at the first differing property and true only when all seven match.
            /// obj is cast directly, so it is expected to be a Threshold.
            /// </summary>
            public override bool Equals(object obj)
            {
                Threshold thrThr = (Threshold)obj;
                if ((m_bExecution != thrThr.m_bExecution) ||
                    (m_maxValue != thrThr.m_maxValue) ||
                    (m_queueSize != thrThr.m_queueSize) ||
                    (m_thresholdActionType != thrThr.m_thresholdActionType) ||
                    (m_checkInterval != thrThr.m_checkInterval) ||
                    (m_thresholdPredicate != thrThr.m_thresholdPredicate) ||
                    (this.CollectAllPartitions != thrThr.CollectAllPartitions) ||
                       (m_bExecution != thrThr.Execution)
                        )
                    return false; //one of the values it`s differ

                return true;
            }

            public override int GetHashCode()
            {
                return base.GetHashCode();
            }
            #endregion

        } //class: Threshold  
        #endregion
        #region ICloneable Members
        /// <summary>
        /// The new instance's constructor has already filled default templates. That dictionary is
        /// replaced by a fresh one copied entry by entry from this action, so the copy holds
        /// exactly the source's entries and shares no dictionary with it.
        /// </summary>
        public object Clone()
        {
            CNS2WorkAction relVal = new CNS2WorkAction();

            relVal.m_ActionType = m_ActionType;
            relVal.m_bEnable = m_bEnable;

            #region Copy Histograms Templates
            relVal.m_dictHistTeml = new HistogramTemplates();
            foreach (KeyValuePair<HistTemplInd, string> tpKeyVal in this.m_dictHistTeml)
                relVal.m_dictHistTeml.Add(tpKeyVal.Key, tpKeyVal.Value);
            #endregion

            relVal.m_sActionName = m_sActionName;
            relVal.m_sRefObject = m_sRefObject;
            relVal.m_sWorkClassName = m_sWorkClassName;
            relVal.CollectAllPartitions = this.CollectAllPartitions;

            // When this action's threshold has been set to null, the copy keeps the fresh
            // Threshold from its own constructor rather than null.
            if (m_Threshold != null)
                relVal.m_Threshold = (Threshold)this.m_Threshold.Clone();

            return relVal;
        }
        #endregion

        #region Compare

        /// <summary>
        /// ActionName is not compared; the set matches actions by name
        /// before calling this.
        /// </summary>
        public override bool Equals(object obj)
        {
            CNS2WorkAction targetAct = (CNS2WorkAction)obj;

            // These scalar fields are checked first. String comparison with == is ordinal, and a
            // null matches only null.
            if ((m_ActionType != targetAct.m_ActionType) ||
                (this.CollectAllPartitions != targetAct.CollectAllPartitions) ||
                (m_bEnable != targetAct.m_bEnable) ||
                (m_sRefObject != targetAct.m_sRefObject) ||
                (m_sWorkClassName != targetAct.m_sWorkClassName))
                return false;//base values not equal - return 

            //compare Threshold
            if (!m_Threshold.Equals(targetAct.ThresholdFields)) return false;

            //compare hist templates
            if (this.m_dictHistTeml.Count != targetAct.m_dictHistTeml.Count) return false;

            // The counts are already equal here, so each template kind of this action must map to
            // the same name in the target. For example, Activity_Lifetime set to
            // SYSDEFAULTHISTOGRAM on one side and H1 on the other makes the actions unequal.
            foreach (HistTemplInd tpInd in this.m_dictHistTeml.Keys)
                if (this.m_dictHistTeml[tpInd] != targetAct.m_dictHistTeml[tpInd])
                    return false;

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion

    }//class CNS2WorkAction

}namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Dictionary type behind HistTeml with no added members: each template kind has at most one
    /// name, and Add with an existing key throws.
    /// </summary>
    public class HistogramTemplates : Dictionary<HistTemplInd, string>
    {
    }
}
