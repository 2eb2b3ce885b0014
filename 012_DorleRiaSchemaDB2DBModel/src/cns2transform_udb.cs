/*
 * Model of a DB2 (UDB) transform. It keeps a list of group entries, each combining a direction
 * (FROM or TO SQL), a group name and a specific function or method. Recreation is detected by
 * pairing entries from both sides on direction plus group name; any unmatched or differing pair
 * forces drop-and-create. CopyTo rebuilds the target's list from clones and points each clone at
 * the target transform, because Routine maps through its owning transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using DorleRia.Schema.DB2.DBModel.SingleTree.ModelDifferencesBaseClasses;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2Transform_UDB : CNS2NodeWithParentLink
    {
        public class TransformItem
        {
            public enum TypeInd
            {
                None,
                Function,
                Method
            }

            private NodeId _routine;

            public NodeId Routine
            {
                // Maps through the owning Transform, so Transform must be set before Routine is
                // read.
                get => Transform.GetMapped(_routine, null);
                set => _routine = value;
            }
            public CNS2Transform_UDB Transform { get; set; }
            public bool From { get; set; }
            public string GroupName { get; set; }

            /// <summary>
            /// The clone gets the already mapped routine and has no Transform set. CopyTo assigns
            /// the target transform as its owner.
            /// </summary>
            public TransformItem Clone()
            {
                return new TransformItem()
                {
                    From = From,
                    GroupName = GroupName,
                    Routine = Routine
                };
            }

            /// <summary>
            /// The cast throws if oTarget is not a TransformItem. Entries match when direction,
            /// group name and mapped routine all agree.
            /// </summary>
            public bool IsEquals(object oTarget, ICNSMapper iMapper, bool bMapDirection)
            {
                var oComparator = (TransformItem) oTarget;

                return this.From == oComparator.From && Routine == oComparator.Routine &&
                       this.GroupName == oComparator.GroupName;
            }

            /// <summary>
            /// From = true with a function routine gives "FROM SQL WITH SPECIFIC FUNCTION "
            /// followed by the renamed id. Any routine type other than Function is written as
            /// METHOD.
            /// </summary>
            public string Script(Func<NodeId, NodeId> renameRoutines)
            {
                return $"{(From ? "FROM" : "TO")} SQL WITH SPECIFIC {(Routine.Type == SQLObject.Function ? "FUNCTION" : "METHOD")} {renameRoutines(Routine)}";
            }
        }

        /// <summary>
        /// Holds the transform's entries, despite the field name. Exposed through Groups.
        /// </summary>
        private readonly List<TransformItem> m_sGroupName = new List<TransformItem>();

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;

            return NeedRecreateTo((CNS2Transform_UDB)newState);
        }

        /// <summary>
        /// Pairing key is the From flag's text joined to the group name, e.g. "TrueG1". An entry
        /// present on only one side leaves a null partner and forces recreation.
        /// </summary>
        private bool NeedRecreateTo(CNS2Transform_UDB oSecond)
        {
            var pairs = PairCollector.CollectPairs<TransformItem, string, Pair<TransformItem, TransformItem>>(Groups, oSecond.Groups, o => o.From + o.GroupName, (o1, o2) => new Pair<TransformItem, TransformItem>(o1, o2));
            return pairs.Any(pair => pair.Left == null
                                       || pair.Right == null
                                       || !pair.Left.IsEquals(pair.Right, RootManager.Mapper, true));
        }

        public List<TransformItem> Groups => m_sGroupName;

        public override SQLObject ItemType => SQLObject.UserDefinedSQLTS;

        public override DBInd DBType => DBInd.UDB;

        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            if (!(iNodeTarget is CNS2Transform_UDB newItem))
            {
                return;
            }

            // Cleared first so that repeated copies do not accumulate entries.
            newItem.Groups.Clear();

            foreach (var item in Groups)
            {
                var clone = item.Clone();
                clone.Transform = newItem;
                newItem.Groups.Add(clone);
            }
        }
    }
}
