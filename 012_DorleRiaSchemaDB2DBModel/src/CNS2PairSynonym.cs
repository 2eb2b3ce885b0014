/*
 * Scripts DB2 synonyms for a compared source and target pair. Creation writes CREATE SYNONYM on
 * the target's table, qualified by that table's parent name; dropping writes DROP SYNONYM by name.
 * Both write register statements when the synonym's owner differs from CNSScript.CurrentSchema,
 * and then store the owner there, so a run of synonyms with the same owner sets registers once.
 * Altering covers only comments and permissions, because any other difference sends the pair to
 * recreation through the base class.
 */
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.Common.Pl;



namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2PairSynonym : CNS2TopPair
    {
        #region Block indices

        /// <summary>
        /// Block names for the builder, in script order.
        /// </summary>
        private enum BlockInd
        {
            SetSQLID, // 0
            SetSchema, // 1

            Synonym,
            Comment,
            ResetSQLID,
            ResetSchema
        }

        #endregion

        #region Script command constructors

        public override string ScriptCreate(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            string szSchemaNameQ;

            // The target node is cast to the z/OS synonym type; a missing target returns empty
            // below.
            CNS2Synonym_ZOS onodeTarget = (CNS2Synonym_ZOS)GetTarget(iSB.Direction);

            if (onodeTarget == null)
            {
                return string.Empty;
            }

            szSchemaNameQ = onodeTarget.TargetTable.SchemaName;
            // The FOR clause uses the name of the target table's parent node as its schema
            // qualifier.
            szSchemaNameQ = onodeTarget.TargetTable.Parent.Name;

            string owner = onodeTarget.FullID.Owner;
            // CurrentSchema is shared by every script built through CNSScript, so updating it here
            // affects the synonyms scripted after this one.
            if (CNSScript.CurrentSchema != owner)
            {
                ScriptRegisters(iSB, owner);
                CNSScript.CurrentSchema = owner;
            }

            // ScriptCreateOrReplace SET Synonym
            iSB.Append(BlockInd.Synonym.ToString(),
                        string.Format("CREATE SYNONYM {0}\r\n  FOR {1}.{2}", onodeTarget.NameQuoted, Quote(szSchemaNameQ), Quote(onodeTarget.TargetTable.Name))
                            + StatementDelimiter);
            // The synonym's comment statement follows the CREATE.
            iSB.Append(BlockInd.Comment.ToString(), PrintComment(iSB));
            return iSB.BuiltScript;
        }

        public override string ScriptDrop(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            // Drops by the source node's name, after switching registers to its owner when needed.
            CNS2Synonym_ZOS onodeSource = (CNS2Synonym_ZOS)GetSource(iSB.Direction);
            if (onodeSource == null)
            {
                return string.Empty;
            }

            string owner = onodeSource.FullID.Owner;
            if (CNSScript.CurrentSchema != owner)
            {
                ScriptRegisters(iSB, onodeSource.FullID.Owner);
                CNSScript.CurrentSchema = owner;
            }

            // ScriptCreateOrReplace REMOVE-Synonym
            iSB.Append("1",
                    string.Format("DROP SYNONYM {0}", onodeSource.NameQuoted)
                    + StatementDelimiter);

            return iSB.BuiltScript;
        }

        #region alter commands

        /// <summary>
        /// Returns empty when there is no target. Any current-level difference is handed to the
        /// base ALTER.
        /// </summary>
        public override string ScriptAlter(IScriptBuilder iSB)
        {
            iSB.InitBuilder();

            // Check Target item's existence
            if (GetTarget(iSB.Direction) == null)
            {
                return string.Empty;
            }

            if (RecreateNeedToAlter(iSB.Direction))
                return base.ScriptAlter(iSB);

            // From here the pair is identical at its own level, so only comments and permissions
            // can need scripting.
            if (NodeFirst == null || NodeSecond == null)
            {
                //No comparison - no alter
                return string.Empty;
            }

            // Comment, Stats
            if (NodeFirst.Comments != NodeSecond.Comments)
            {
                iSB.Append(PrintComment(iSB));
            }

            // Perm's
            ScriptPermissions(iSB, true/*script creation*/, true/*script clear*/);

            return iSB.BuiltScript;
        }

        /// <summary>
        /// Defines some specific alter conditions for the derived class - every derived class MUST override this method if the item contains any changeable properties
        /// </summary>
        /// <param name="bDirection"></param>
        /// <returns></returns>
        public override bool RecreateNeedToAlter(bool bDirection)
        {
            // Synonyms have no alterable properties, so any non-identical status forces
            // recreation.
            return !(GetCompareStatusCurrentOnly() == CompareStatus.Identical);
        }

        #endregion

        #endregion

        /// <summary>
        /// Adds both reference lists to the base item list.
        /// </summary>
        public override ICNSItemsList GetItems()
        {
            ICNSItemsList isublistResult = base.GetItems();
            isublistResult.Add(ReferencesTo);
            isublistResult.Add(ReferencedBy);

            return isublistResult;
        }

        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.Synonym;
            }
        }

        protected override void AddSyncMessages(bool bDirection, List<ICNSSyncMessage> lMessages)
        {
            base.AddSyncMessages(bDirection, lMessages);

            // Adds the check for references into other schemas to the base messages.
            AddSyncMsg(bDirection, DB2SyncMsgId.RefToOtherSchema, ref lMessages);
        }
    }
}
