/*
 * Resolves the impact of a batch of DB2 object pairs whose impact still depends on other objects'
 * changes, and reports which objects came out unsynchronized. The list is revisited in repeated
 * passes, so a pair can be resolved only after the pair it references has been. Each decision is
 * delegated to GetImpact, which writes the result and comment back into the pair. Nodes are looked
 * up in the optional dictionary by key object.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;



namespace DorleRia.Schema.DB2.DBModel
{
    public sealed partial class CNS2Loader : CNSLoader
    {

        public static partial class ActionImpact
        {
            /// <summary>
            /// Updates ImpactAction and ImpactComment in place on the given pairs. Returns the
            /// distinct key objects that GetImpact flagged as unsynchronized, in the order first
            /// found. An empty list returns an empty result without any pass.
            /// </summary>
            public static IList<NodeId> ProcessImpactInfo(IList<IDB2SqlObjPair> iItemList, ActionInd indActionKind, DBInd indDB, Dictionary<NodeId, ICNSNode> nodes)
            {
                int nCountPrevActions = 0;
                int nCountActions = iItemList.Count;

                IList<NodeId> unsynchronizedItemList = new List<NodeId>();

                // Keeps going while pairs stay pending and the last pass changed the pending
                // count. For example, 5 pending then 3 runs a third pass, but 3 then 3 stops
                // because no further progress is possible.
                while ((nCountActions != 0) && (nCountPrevActions != nCountActions))
                {
                    nCountPrevActions = nCountActions;
                    // Only non-parent pairs left pending are counted; pairs taken by the parent
                    // branch never add to this count.
                    nCountActions = 0;

                    foreach (IDB2SqlObjPair oKeyPair in iItemList)
                    {
                        // Pairs already resolved in an earlier pass are skipped, so each pass
                        // works on a shrinking set.
                        if (oKeyPair.ImpactAction == ActionImpactInd.DependsOnChanges)
                        {
                            if ((oKeyPair.ReferenceKind != ReferencesKindInd.sfkParent) && (oKeyPair.ReferenceKind != ReferencesKindInd.tfkParent))
                            {
                                string strImpact = string.Empty;
                                bool bUnSyncObject = false;

                                // Finds the first pair whose key is this pair's referenced object;
                                // null when the referenced object is not in the batch.
                                IDB2SqlObjPair oValuePair = iItemList.FirstOrDefault(p => p.KeyObject.Equals(oKeyPair.RefObject));
                                ICNSNode iNode = null;
                                // A null dictionary or missing key just passes a null node to
                                // GetImpact.
                                if (nodes != null && nodes.ContainsKey(oKeyPair.KeyObject))
                                    iNode = nodes[oKeyPair.KeyObject];

                                // Without a referenced pair, GetImpact is not called and the pair
                                // stays pending, counted on every pass.
                                ActionImpactInd valImpact = ActionImpactInd.DependsOnChanges;
                                if (oValuePair != null)
                                    valImpact = GetImpact(oKeyPair.KeyObject, oKeyPair.RefObject, oKeyPair.ReferenceKind, iNode, ActionImpactInd.DependsOnChanges,
                                        (oValuePair.ReferenceKind == ReferencesKindInd.sfkParent) || (oValuePair.ReferenceKind == ReferencesKindInd.tfkParent), indActionKind, indDB, out bUnSyncObject, out strImpact);

                                if (valImpact == ActionImpactInd.DependsOnChanges)
                                {
                                    nCountActions++;

                                    // Contains keeps the result free of duplicates when the same
                                    // key stays pending across passes.
                                    if (bUnSyncObject && !unsynchronizedItemList.Contains(oKeyPair.KeyObject))
                                        unsynchronizedItemList.Add(oKeyPair.KeyObject);
                                }
                                else
                                {
                                    oKeyPair.ImpactAction = valImpact;
                                    oKeyPair.ImpactComment = strImpact;
                                }
                            }
                            else
                            {
                                string strImpact;
                                bool bUnSyncObject;
                                // Parent-kind pairs are resolved with no referenced object and
                                // always with the sfkParent kind, even for tfkParent. The result
                                // is stored whatever it is, without adding to the pending count.
                                ActionImpactInd valImpact = GetImpact(oKeyPair.KeyObject, null, ReferencesKindInd.sfkParent,
                                    nodes != null && nodes.ContainsKey(oKeyPair.KeyObject) ? nodes[oKeyPair.KeyObject] : null, ActionImpactInd.DependsOnChanges, true, indActionKind, indDB,
                                    out bUnSyncObject, out strImpact);

                                oKeyPair.ImpactAction = valImpact;
                                oKeyPair.ImpactComment = strImpact;

                                if (bUnSyncObject && !unsynchronizedItemList.Contains(oKeyPair.KeyObject))
                                    unsynchronizedItemList.Add(oKeyPair.KeyObject);
                            }
                        }
                    }
                }

                return unsynchronizedItemList;
            }


        }
    }
}
