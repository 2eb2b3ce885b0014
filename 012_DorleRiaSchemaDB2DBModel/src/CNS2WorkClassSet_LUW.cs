/*
 * Represents a DB2 LUW work class set node that owns a collection of CNS2WorkClass children,
 * created in OnCreated. Children are added through CreateWorkClass or AddWorkClass, which reject
 * duplicates and set the parent link. Comparison recreates the set when the child count changes
 * and otherwise pairs children by FullID to decide whether an alter is needed. CopyTo hands the
 * child collection to the shared CopyCollectionTo.
 */
using System.ComponentModel;
using System.Drawing.Design;
using DorleRia.General.SysInterfaces;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    public class CNS2WorkClassSet_LUW : CNS2NodeWithParentLink
    {
        #region IMPORTANT

        public override bool NeedAlterTo(ICNSNode newState)
        {
            if (base.NeedAlterTo(newState))
                return true;
            else
                return NeedAlterTo((CNS2WorkClassSet_LUW)newState);
        }

        /// <summary>
        /// PairCollector pairs the work classes of both sets by FullID. A pair with a null side
        /// means that ID exists in only one set, which needs an alter. Otherwise the first pair
        /// whose own NeedAlterTo is true decides.
        /// </summary>
        private bool NeedAlterTo(CNS2WorkClassSet_LUW oTarget)
        {
            System.Collections.Generic.IEnumerable<Pair<ICNSNode, ICNSNode>> WCPairs = PairCollector.CollectPairs(this.WorkClasses, oTarget.WorkClasses, o => o.FullID, (o1, o2) => new Pair<ICNSNode, ICNSNode>(o1, o2));
            foreach (Pair<ICNSNode, ICNSNode> Pair in WCPairs)
            {
                if (Pair.Left == null || Pair.Right == null)
                {
                    // this means target or source does not contain object with that ID
                    return true;
                }
                if (Pair.Left.NeedAlterTo(Pair.Right))
                    return true;
            }
            return false;
        }

        public override bool NeedRecreateTo(ICNSNode newState)
        {
            if (base.NeedRecreateTo(newState))
                return true;
            else
                return NeedRecreateTo((CNS2WorkClassSet_LUW)newState);
        }

        /// <summary>
        /// Only a change in the number of work classes forces recreation. For example, 3 against 4
        /// recreates, while 3 against 3 with different IDs falls through to NeedAlterTo.
        /// </summary>
        private bool NeedRecreateTo(CNS2WorkClassSet_LUW oTarget)
        {
            if (this.WorkClasses.Count != oTarget.WorkClasses.Count)
                return true;
            return false;
        }


        //only "add": additional object and his children
        public virtual ICNSNode CreateWorkClass(string sWorkClassName)
        {
            ICNSNode oWorkClass = NewNode(typeof(CNS2WorkClass), sWorkClassName, this);
            return AddWorkClass(oWorkClass);
        }

        /// <summary>
        /// Throws ArgumentException when a node with the same RealFullID is already in the
        /// collection. Parent is set only after a successful add, so a rejected node keeps its
        /// previous parent.
        /// </summary>
        public virtual ICNSNode AddWorkClass(ICNSNode iWorkClass)
        {
            if (m_itreecollWorkClass.ContainsKey(iWorkClass.RealFullID))
            {
                throw new System.ArgumentException("" + iWorkClass.Name + " work Class already exists",
                                                   "iNodeTarget");
            }
            m_itreecollWorkClass.Add(iWorkClass);
            iWorkClass.Parent = this;
            return iWorkClass;
        }
        #endregion

        #region Internal fields
        /// <summary>
        /// Null until OnCreated assigns it, so WorkClasses, AddWorkClass and CopyTo depend on
        /// OnCreated having run.
        /// </summary>
        NodeCollection m_itreecollWorkClass;
        #endregion

        #region Public Properties

        /// <summary>
        /// SQLObject.WorkClass
        /// </summary>
        [Category("Node Collections")]
        [Editor(typeof(CNSNodesCollectionUIEditor), typeof(UITypeEditor))]
        public NodeCollection WorkClasses
        {
            [System.Diagnostics.DebuggerStepThrough]
            get { return m_itreecollWorkClass; }
        }
        #endregion

        public override DBInd DBType
        {
            get { return DBInd.LUW; }
        }

        public override SQLObject ItemType
        {
            get { return SQLObject.WorkClassSet; }
        }

        public override void OnCreated()
        {
            // The same instance is stored in the field and registered in CollectionPack under
            // SQLObject.WorkClass, so both refer to one collection.
            base.OnCreated();
            // Create collection Work classes
            CollectionPack.Add(SQLObject.WorkClass, m_itreecollWorkClass = new NodeCollection());
        }

        #region ICNSNode Members

        

        /// <summary>
        /// Throws ArgumentException when the target is not a CNS2WorkClassSet_LUW. Copying the
        /// children is left to CopyCollectionTo, which is given the target's own work class
        /// collection.
        /// </summary>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);
            CNS2WorkClassSet_LUW oTarget = iNodeTarget as CNS2WorkClassSet_LUW;
            if (oTarget == null)
            {
                throw new System.ArgumentException("Wrong type.", "iNodeTarget");
            }
            this.CopyCollectionTo(this.m_itreecollWorkClass, oTarget, oTarget.m_itreecollWorkClass);
        }

        #endregion
    }
}
