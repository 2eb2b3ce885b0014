/*
 * Models a DB2 LUW user mapping. Its authorization id is the node's own name, and its server is
 * the name of its parent in FullID. Change detection happens in NeedAlterTo. After the base check,
 * a different authorization id, server or option set means the mapping must be altered.
 * CompareProperties only validates its argument and then defers to the base comparison.
 */
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2UserMapping_UDB : CNS2NodeWithParentLink
    {
        #region ICNSNode Members

        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
                return true;
            return NeedAlterTo((CNS2UserMapping_UDB)newState);
        }

        private bool NeedAlterTo(CNS2UserMapping_UDB oTarget)
        {
            if (Authid != oTarget.Authid || Server != oTarget.Server)
                return true;

            // Counts are checked first, so the loop below, which walks only this node's keys,
            // proves both option sets hold the same keys. For example, {A,B} against {A,B,C} fails
            // here, and {A,B} against {A,C} fails in the loop on the missing B.
            if (Options.Count != oTarget.Options.Count)
                return true;
            for (int cur = 0; cur < Options.Count; cur++)
            {
                string optKey = Options.Keys[cur];
                if (!oTarget.Options.ContainsKey(optKey) || Options[optKey] != oTarget.Options[optKey])
                    return true;
            }

            return false;
        }
        #endregion

        /// <summary>
        /// Get the name of the authorization ID to be mapped to the external server.
        /// </summary>
        public string Authid { get { return Name; } }

        /// <summary>
        /// Get the name of the server to which the authorization ID will be mapped. 
        /// </summary>
        public string Server { get { return FullID.Parent.Name; } }

        public override SQLObject ItemType { get { return SQLObject.USER_MAPPING; } }
        public override DBInd DBType { get { return DBInd.UDB; } }

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            CNS2UserMapping_UDB oNodeTarget = iNodeTarget as CNS2UserMapping_UDB;
        }

        protected override InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, InnerCompareModifierInd indCompareModifier)
        {
            // Null and wrong-type arguments are rejected with distinct exceptions before the base
            // comparison runs. No mapping-specific property is added to the base result.
            if (iNodeTarget == null)
                throw new System.ArgumentNullException("iNodeTarget");

            CNS2UserMapping_UDB oNodeTarget = iNodeTarget as CNS2UserMapping_UDB;
            if (oNodeTarget == null)
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");

            InnerCompareStatusInd result = InnerCompareStatusInd.Equal;

            result |= base.CompareProperties(iNodeTarget, indCompareModifier);

            return result;
        }
    }
}
