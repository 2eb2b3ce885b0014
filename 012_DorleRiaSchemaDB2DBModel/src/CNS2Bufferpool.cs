/*
 * Compares two UDB buffer pools and adds their partition-group lists to the base difference tree.
 */
using System;

using Quest.Toad.Util;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.SingleTree;
using DorleRia.Schema.DB2.DBModel.SingleTree.ModelDifferencesBaseClasses;

namespace DorleRia.Schema.DB2.DBModel
{
    public abstract class CNS2Bufferpool : CNS2NodeWithParentLink, IModelDifferences
    {
        public override SQLObject ItemType
        {
            get
            {
                return SQLObject.BUFFERPOOL;
            }
        }

        /// <summary>
        /// Returns null unless both nodes are UDB buffer pools. The partition groups are compared
        /// as unordered collections, so reordering alone is not a change. Null is also returned
        /// when the merged tree shows no changes.
        /// </summary>
        public override DifferenceTree GetDifferences(ICNSNode pTarget)
        {
            if ((this is CNS2Bufferpool_UDB) == false ||
                (pTarget is CNS2Bufferpool_UDB) == false)
                return null;

            CNS2Bufferpool_UDB bufferpool_UDBsource = this as CNS2Bufferpool_UDB;
            CNS2Bufferpool_UDB bufferpool_UDBtarget = pTarget as CNS2Bufferpool_UDB;
            if (bufferpool_UDBtarget == null)
                return null;

            DifferenceTree tree = base.GetDifferences(pTarget);

            String sPGTitle = Global.GetString("Partition Groups");
            DifferenceTree PgTree =
                CollectionComparer.CreateTreeForUnOrderedCollections<string>(bufferpool_UDBsource.PartitionGroups, bufferpool_UDBtarget.PartitionGroups, sPGTitle);
            tree.MergeTrees(PgTree);

            if (tree.HasChanges)
                return tree;
            return null;
        }
    }
}
