/*
 * Pairs the two sides of a DB2 index extension and scripts it from its stored text. ScriptCreate
 * writes the target node's text as one statement followed by its remarks. Fill records whether
 * both texts match, and RecreateNeedToAlter is decided by the compare status alone. GetItems and
 * AddSyncMessages extend the base lists with reference children and a cross-schema sync message.
 */
using System.Collections.Generic;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairIndexExtension : CNS2TopPair<CNS2IndexExtension_UDB, CNS2PairSchema>
    {
        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            // The builder's direction picks the target; with no target node the script is empty
            // rather than partial.
            CNS2IndexExtension_UDB nodeTarget = GetTarget(iSB.Direction);
            if (nodeTarget == null)
            {
                return string.Empty;
            }

            iSB.Append("0", nodeTarget.Text + StatementDelimiter);
            iSB.Checkpoint();

            iSB.Append("remarks", PrintComment(iSB));

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Only Added or Changed report true; Equal, Absent, Unknown and any other status give
        /// false, and bDirection does not change the result.
        /// </summary>
        public override bool RecreateNeedToAlter(bool bDirection)
        {
            switch(GetCompareStatus())
            {
                case CompareStatus.Absent:
                case CompareStatus.Unknown:
                    return false;

                case CompareStatus.Added:
                case CompareStatus.Changed:
                    return true;

                case CompareStatus.Equal:
                    return false;
            }

            return false;
        }

        public override ICNSItemsList GetItems()
        {
            ICNSItemsList db2ExtChildNodesList = base.GetItems();
            db2ExtChildNodesList.Add(ReferencesTo);
            db2ExtChildNodesList.Add(ReferencedBy);

            return db2ExtChildNodesList;
        }

        public override void Fill()
        {
            base.Fill();
            CNS2IndexExtension_UDB nodeFirst = NodeFirst;
            CNS2IndexExtension_UDB nodeSecond = NodeSecond;

            if (nodeFirst != null && nodeSecond != null)
            {
                // The comparison runs only when both sides exist; a missing side counts as
                // unequal.
                m_bTextsEqual = TextsCompare(nodeFirst.Text, nodeSecond.Text);
            }
            else
            {
                m_bTextsEqual = false;
            }
        }

        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.PairIndexExtension;
            }
        }
        protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
        {
            base.AddSyncMessages(bDirection, lMessages);
            AddSyncMsg(bDirection, DB2SyncMsgId.RefToOtherSchema, ref lMessages);
        }

        bool m_bTextsEqual;
    }
}
