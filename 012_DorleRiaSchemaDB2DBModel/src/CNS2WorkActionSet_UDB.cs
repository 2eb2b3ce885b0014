/*
 * Represents a DB2 LUW work action set node. It holds a list of CNS2WorkAction objects plus its
 * enabled flag, target kind, object name and work class set name. Schema comparison runs through
 * NeedRecreateTo, NeedAlterTo and CompareProperties: identity fields force recreation, while
 * Enable and the action list only require an alter. Actions are matched between two sets by
 * ActionName through GetActionByName and then compared with CNS2WorkAction.Equals. CopyTo fills
 * another set with cloned actions.
 */
using System;
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2WorkActionSet_UDB:CNS2NodeWithParentLink
    {
        #region Internal fields
        private string m_sWorkClassSetName;
        private bool m_bEnable;
        private string m_sObjectName;
        #endregion

        #region IMPORTANT
        /// <summary>
        /// The base-class checks run first, and the set-specific comparison runs only if they find
        /// nothing. The cast means newState must be a CNS2WorkActionSet_UDB.
        /// </summary>
        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
                return true;
            else
                return NeedAlterTo((CNS2WorkActionSet_UDB)newState);
        }

        /// <summary>
        /// Needs an alter when Enable differs, when the action counts differ, or when an action of
        /// this set has no same-named counterpart or one that Equals rejects. Example: {A, B}
        /// against {A, C} passes the count check, but B is not found, so the result is true.
        /// </summary>
        private bool NeedAlterTo(CNS2WorkActionSet_UDB oTarget)
        {
            if (oTarget.m_bEnable != m_bEnable) return true;
            if (oTarget.m_WorkActions.Count != this.m_WorkActions.Count) return true;
            foreach (CNS2WorkAction oAction in this.m_WorkActions)
            {
                CNS2WorkAction oToAction = oTarget.GetActionByName(oAction.ActionName);
                if (oToAction == null || (!oAction.Equals(oToAction)))
                    return true;
            }
            return false;
        }

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;

            else
                return NeedRecreateTo((CNS2WorkActionSet_UDB)newState);
        }

        /// <summary>
        /// A different target kind, object name or work class set name forces the set to be
        /// recreated rather than altered.
        /// </summary>
        private bool NeedRecreateTo(CNS2WorkActionSet_UDB oTarget)
        {

            if (oTarget.ForServiceClass != this.ForServiceClass) return true;
            if (oTarget.m_sObjectName != this.m_sObjectName) return true;
            if (oTarget.m_sWorkClassSetName != this.m_sWorkClassSetName) return true;

            return false;
        }
        #endregion
        #region Public Properties

        
        public string WorkClassSetName
        {
            get { return m_sWorkClassSetName; }
            set { m_sWorkClassSetName = value; }
        }

        public bool Enable
        {
            get { return m_bEnable; }
            set { m_bEnable = value; }
        }
        public ActionSetTargetInd ForServiceClass { get; set; }

        public String ObjectName
        {
            get { return m_sObjectName; }
            set { m_sObjectName = value; }
        }


        public List<CNS2WorkAction> WorkActions
        {
            get { return m_WorkActions; }
        }

        #endregion

        public override DBInd DBType
        {
            get { return DBInd.LUW; }
        }

        #region ICNSNode Members

        public override DorleRia.Schema.Common.PlInterfaces.SQLObject ItemType
        {
            get { return SQLObject.WorkActionSet; }
        }

        /// <summary>
        /// base.CopyTo runs before the type check, so a target of the wrong type has already
        /// received the base copy when ArgumentException is thrown. Actions are appended as clones,
        /// so later edits in either set do not reach the other, and any actions the target already
        /// holds are kept.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2WorkActionSet_UDB oTarget = iNodeTarget as CNS2WorkActionSet_UDB;
            if (oTarget == null)
            {
                throw new ArgumentException("Wrong type.", "iNodeTarget");
            }

            oTarget.m_bEnable = this.m_bEnable;
            oTarget.ForServiceClass = this.ForServiceClass;

            //base object
            oTarget.m_sObjectName = this.m_sObjectName;
            oTarget.m_sWorkClassSetName = this.m_sWorkClassSetName;

            foreach (CNS2WorkAction oWA in this.m_WorkActions)
            {
                oTarget.m_WorkActions.Add((CNS2WorkAction)oWA.Clone());
            }
        }

        /// <summary>
        /// Recreation-level differences return at once, without running the base comparison.
        /// Otherwise the base status is kept, and NonEqual_AlterNeeds is OR-ed in for Enable, count
        /// or per-action differences, using the same name matching as NeedAlterTo.
        /// </summary>
        protected override CNSNode.InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, CNSNode.InnerCompareModifierInd indCompareModifier)
        {
            CNS2WorkActionSet_UDB otherNode = (CNS2WorkActionSet_UDB)iNodeTarget;
            if (otherNode.ForServiceClass != this.ForServiceClass) return CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
            if (otherNode.m_sObjectName != this.m_sObjectName) return CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
            if (otherNode.m_sWorkClassSetName != this.m_sWorkClassSetName) return CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;




            CNSNode.InnerCompareStatusInd baseResult = base.CompareProperties(iNodeTarget, indCompareModifier);
            if (otherNode.m_bEnable != this.m_bEnable) baseResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
            if (otherNode.m_WorkActions.Count != this.m_WorkActions.Count) baseResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
            foreach (CNS2WorkAction oWA in this.m_WorkActions)
            {
                var oTargetWA = otherNode.GetActionByName(oWA.ActionName);
                if (oTargetWA == null || (!oWA.Equals(oTargetWA)))
                    baseResult |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
            }
            return baseResult;
        }

        #endregion

        #region Helper functions
        /// <summary>
        /// List.Find returns the first action whose ActionName equals name, or null if none does.
        /// If names repeat, only the first is ever matched.
        /// </summary>
        public CNS2WorkAction GetActionByName(string name)
        {
            return WorkActions.Find(
                delegate(CNS2WorkAction action)
                {
                    return action.ActionName == name;
                }
                );
        }

        /// <summary>
        /// Created once and never replaced. WorkActions exposes this same list, so callers add and
        /// remove actions directly.
        /// </summary>
        private readonly List<CNS2WorkAction> m_WorkActions = new List<CNS2WorkAction>();

        #endregion
    }
}
