/*
 * Models a DB2 (UDB) security label component: its kind (array, set or tree) and its elements,
 * held both as a flat string list and as item/parent pairs. NeedRecreateTo, NeedAlterTo and
 * CompareProperties each compare this node, as the current state, against a target node, and
 * decide whether the difference needs recreation, an alter, or nothing. From server version V9_5
 * some additions count as alters; on older servers any difference in elements means recreation.
 * For arrays these checks also fill the non-serialized Altering map on this node with each new
 * element and its neighbour, and for trees Element.GetStepsForAlter finds the nodes the target
 * inserted. AddElement and ClearElements change both element collections together so they stay in
 * step.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;

namespace DorleRia.Schema.DB2.DBModel
{
    /// <summary>
    /// Registers the nested Element type with the data contract serializer, so the tree list can be
    /// serialized with the node.
    /// </summary>
    [System.Runtime.Serialization.DataContract]
    [System.Runtime.Serialization.KnownType(typeof(CNS2SecurityLabelComponent_UDB.Element))]
    public class CNS2SecurityLabelComponent_UDB: CNS2NodeWithParentLink
    {
        #region Type
        /// <summary>
        /// Define security label component type variants
        /// </summary>
        public enum TypeInd
        {
            /// <summary>
            /// The globalized names are the display text for each kind; every check method branches
            /// on these three values.
            /// </summary>
            [Quest.Toad.GlobalizedProperties.GlobalizedName("Array")] ARRAY,
            [Quest.Toad.GlobalizedProperties.GlobalizedName("Set")] SET,
            [Quest.Toad.GlobalizedProperties.GlobalizedName("Tree")] TREE
        } // enum TypeInd
        #endregion
        #region Members
        /// <summary>
        /// Kind of the component; defaults to ARRAY, the first enum value.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        private TypeInd m_indType = default(TypeInd);
        /// <summary>
        /// Element names in insertion order; for ARRAY the index order is the array order the
        /// checks compare, while for SET only membership and count matter.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        private readonly IList<string> m_ilistElements = new List<string>();
        /// <summary>
        /// The same elements as item/parent pairs, used for TREE, where a null parent marks a root.
        /// AddElement and ClearElements change this list and m_ilistElements together, so both hold
        /// the same items in the same order until ElementsTreeSort reorders this one.
        /// </summary>
        [System.Runtime.Serialization.DataMember]
        private readonly List<Element> m_idictElements = new List<Element>();

        /// <summary>
        /// Filled by the ARRAY branches of the checks with the target's new elements; it is not a
        /// data member, so it is null after deserialization and is read through the Altering
        /// property, which recreates it.
        /// </summary>
        [System.NonSerialized]
        private Dictionary<string, List<string>> m_Altering = new Dictionary<string, List<string>>();
        #endregion

        /// <summary>
        /// Element class. Store node for three, store item, it parent and children
        /// </summary>
        [System.Runtime.Serialization.DataContract]
        public class Element : IComparable<Element>, ICloneable, IComparable
        {
            #region members
            /// <summary>
            /// thirst coord value
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            private readonly string m_sItem;
            /// <summary>
            /// second coord value
            /// </summary>
            [System.Runtime.Serialization.DataMember]
            private string m_sParent;
            #endregion
            /// <summary>
            /// Build set of stam instructions for traversing the tree from source to target
            /// </summary>
            /// <param name="source">source tree collection</param>
            /// <param name="target">target tree collection</param>
            /// <returns>list where key - element of source tree, value - traverse steps</returns>
            public static Dictionary<string, List<string>> GetStepsForAlter(IList<Element> source, IList<Element> target)
            {
                // Clones are taken because the loop below re-parents elements; working on the
                // target's own objects would change the target tree.
                var toAdd = target.Select(e => e.Clone()).ToList();
                var sources = source.Select(e => e.Item).ToList();
                var targets = toAdd.Select(e => e.Item).ToList();
                // Items present in the target but not in the source, the nodes the target
                // inserted; the loop collapses each one out of the tree.
                var toRemove = targets.Except(sources).ToList(); 
                var result = new Dictionary<string, List<string>>(); 
                foreach (var item in toRemove)
                {
                    // The parent is read from toAdd rather than the target, so a node whose parent
                    // was collapsed earlier gets the already-updated parent. SingleOrDefault
                    // throws if the item occurs twice in the target.
                    var parent = toAdd.SingleOrDefault(e => e.Item == item).Parent;
                    // The step list holds the parent first (null for a root), then the items
                    // directly under the new node; e.g. target A, N under A, B under N against
                    // source A, B under A gives N → [A, B].
                    var collapseStep = new List<string>() {parent}; 
                    collapseStep.AddRange(toAdd.Where(i=>i.Parent == item).Select(i=>i.Item).ToList());
                    result.Add(item, collapseStep);
                    // Removing the node and moving its children up to its parent yields the target
                    // as it would be without that node; in the example B ends up under A again,
                    // matching the source.
                    toAdd.RemoveAll(e => e.Item == item); 
                    toAdd.Where(e => e.Parent == item).ToList().ForEach(e => e.Parent = parent);
                }
               
                // Once all inserted nodes are collapsed, what is left is paired with the source by
                // whole Element (item and parent); a missing side means a source element was
                // dropped or moved, so null is returned and callers choose recreation.
                var listCheck = source.CollectPairs(toAdd, o => o, (o1, o2) => new { L = o1, R = o2 }).ToList();
                if (listCheck.Any(o => o.L == null || o.R == null))
                {
                    return null;
                }
                // An empty dictionary means the trees are equal; a non-empty one lists only
                // insertions.
                return result;
            }

            #region Constructor
            /// <summary>
            /// Initializes a new instance of Element class
            /// </summary>
            /// <param name="item">child</param>
            /// <param name="parent">parent</param>
            public Element(string item, string parent)
            {
                m_sItem = item;
                m_sParent = parent;
            } // .ctor

            /// <summary>
            /// child
            /// </summary>
            public string Item { get { return m_sItem; } }

            /// <summary>
            /// parent
            /// </summary>
            public string Parent
            {
                get
                {
                    return m_sParent;
                }
                set
                {
                    m_sParent = value;
                }
            }
            #endregion
            #region ICloneable Members
            /// <summary>
            /// Comparing
            /// </summary>
            /// <param name="other">Element for comparing</param>
            /// <returns>integer value of comparing result</returns>
            public int CompareTo(Element other)
            {
                // Orders by parent first, then item, using string.Compare, so a null parent (a
                // root) sorts before any named parent; ElementsTreeSort relies on this order.
                int compare = string.Compare(m_sParent, other.m_sParent); 
                if (compare != 0)
                {
                    return compare;
                }
                return string.Compare(m_sItem, other.m_sItem);
            }
            /// <summary>
            /// Cloning
            /// </summary>
            /// <returns>result of cloning operation</returns>
            object ICloneable.Clone()
            {
                return Clone();
            } // ICloneable.Clone
            
            /// <summary>
            /// Explicit clone-cast
            /// </summary>
            /// <returns>Element clone</returns>
            public Element Clone()
            {
                // The clone has the same item and parent, and can be re-parented without touching
                // the original.
                return new Element(m_sItem, m_sParent);
            } // Clone

            /// <summary>
            /// String represents of class members
            /// </summary>
            /// <returns>String value</returns>
            public override string ToString()
            {
                // E.g. "'B' UNDER 'A'", or "'A' UNDER 'ROOT'" for a null parent.
                return string.Format("'{0}' UNDER '{1}'", m_sItem, m_sParent ?? "ROOT");
            }
            #endregion
            #region Inner
            /// <summary>
            /// Simple type checking then checking each members
            /// </summary>
            /// <param name="obj">For checking equatable</param>
            /// <returns>false if error else true</returns>
            /// <requirements implementation="full">
            /// <requirementref ref="cc795056-439f-4a56-961a-2bc8aa8c7fes"></requirementref>
            /// </requirements>
            public override bool Equals(object obj)
            {
                Element oNode = obj as Element;
                if (null == oNode)
                {
                    return false;
                }

                // Equality needs both Item and Parent, so the same item under another parent is a
                // different element; the List.Contains calls in the tree checks depend on this.
                return oNode.Parent == Parent && oNode.Item == Item;
            } // Equals

            /// <summary>
            /// Returns anique hash code
            /// </summary>
            /// <returns>unique hash value</returns>
            public override int GetHashCode()
            {
                // Uses the same two fields as Equals, so equal elements hash alike; the parent
                // hash is weighted by 29 so that swapping item and parent usually changes the sum,
                // which wraps on overflow in the default unchecked context.
                return
                    (m_sItem == null ? 0 : m_sItem.GetHashCode()) +
                    (m_sParent == null ? 0 : 29 * m_sParent.GetHashCode());
            } // GetHashCode

            public int CompareTo(object obj)
            {
                // Casts, so a non-Element argument throws InvalidCastException.
                return CompareTo((Element) obj);
            }
            #endregion
        } // class Element

        #region Interface NeedRecreateTo

        /// <summary>
        /// Do some Specific checking (only for types and element count)
        /// Call original method too
        /// </summary>
        /// <param name="newState">Check with this node</param>
        /// <returns>false if no recreation needed  else true</returns>
        /// <requirements implementation="full">
        /// <requirementref ref="216bc1d5-ea0f-4aa4-bdfc-2a7412ec41er"></requirementref>
        /// </requirements>
        public override bool NeedRecreateTo(ICNSNode newState)
        {
            // The type-specific check runs only when the base check finds no reason; the cast
            // throws InvalidCastException if newState is another node type.
            return base.NeedRecreateTo(newState) ||
                NeedRecreateTo((CNS2SecurityLabelComponent_UDB)newState);
        } // NeedRecreateTo

        /// <summary>
        /// Do some Specific checking (only for types and element count)
        /// </summary>
        /// <param name="oNodeTarget">Check with this node</param>
        /// <returns>false if no recreation needed  else true</returns>
        /// <requirements implementation="full">
        /// <requirementref ref="216bc1d5-ea0f-4aa4-bdfc-2a7412ec41er"></requirementref>
        /// </requirements>
        private bool NeedRecreateTo(CNS2SecurityLabelComponent_UDB oNodeTarget)
        {
            // A change of kind always needs recreation.
            if (this.Type != oNodeTarget.Type)
            {
                return true;
            }

            // From V9_5 elements may be added without recreation; below it any element difference
            // means recreation.
            if (Connection.ServerVersion.CompareTo(CNSVersion.V9_5) >= 0)
            {
                switch (m_indType)
                {
                    case TypeInd.ARRAY :
                        {
                            var tempList = new List<string>();
                            // Works on a copy of the target list, because new items are removed
                            // from it as they are found.
                            tempList.AddRange(oNodeTarget.m_ilistElements);
                            foreach (var item in m_ilistElements)
                            {
                                // Any current element missing from the target is a removal, which
                                // only recreation can make.
                                if (!tempList.Contains(item))
                                {
                                    return true;
                                }
                            }
                            // Cleared before each fill, so Altering reflects only the latest check
                            // on this node; after an early return it holds only what was recorded
                            // so far.
                            Altering.Clear();
                            // Walking backwards lets RemoveAt(n) shrink the list without shifting
                            // items not yet visited.
                            for (int n = tempList.Count - 1; n >= 0; n--)
                            {
                                if (!m_ilistElements.Contains(tempList[n]))
                                {
                                    // Each new element gets an anchor list: the item just before
                                    // it in target order, or, in first position, null followed by
                                    // the next item. E.g. current [L, H] and target [L, M, H] give
                                    // M → [L]; target [N, L, H] gives N → [null, L].
                                    Altering.Add(tempList[n], new List<string>());
                                    if (n == 0)
                                    {
                                        Altering[tempList[n]].Add(null);
                                        // With no next item left (an empty source array) the
                                        // new element has nothing to go before, and no alter
                                        // can add it.
                                        if (n + 1 >= tempList.Count)
                                        {
                                            return true;
                                        }
                                        Altering[tempList[n]].Add(tempList[n + 1]);
                                    }
                                    else
                                    {
                                        Altering[tempList[n]].Add(tempList[n - 1]);
                                    }
                                    tempList.RemoveAt(n);
                                }
                            }
                            // What remains are the old elements in target order, and they must
                            // match the current list index by index, since a reordering cannot be
                            // altered; in the example [L, H] matches, so no recreation.
                            for (int n = 0; n < tempList.Count; n++)
                            {
                                if (tempList[n] != m_ilistElements[n])
                                {
                                    return true;
                                }
                            }
                            break;
                        }
                    case CNS2SecurityLabelComponent_UDB.TypeInd.SET :
                        {
                            // For sets, additions and order do not count here; only a removed
                            // element forces recreation.
                            foreach (var item in this.Elements)
                            {
                                if (!oNodeTarget.Elements.Contains(item))
                                {
                                    return true;
                                }
                            }
                            break;
                        }
                    case CNS2SecurityLabelComponent_UDB.TypeInd.TREE :
                        {
                            // Null from GetStepsForAlter means the trees differ by more than
                            // inserted nodes.
                            var steps = Element.GetStepsForAlter(this.ElementsTree, oNodeTarget.ElementsTree);
                            if (steps == null)
                            {
                                return true;
                            }
                            break;
                        }
                }
            }
            else
            {
                // On older servers the equal count together with the checks below turns any added,
                // removed or, for arrays, reordered element into recreation.
                if (oNodeTarget.m_indType != m_indType ||
                    oNodeTarget.m_ilistElements.Count != m_ilistElements.Count)
                {
                    return true;
                }

                switch (m_indType)
                {
                    case CNS2SecurityLabelComponent_UDB.TypeInd.ARRAY :
                    {
                        // Compares position by position; the counts were found equal above, so
                        // both indexes are valid.
                        for (int nI = 0; nI < m_ilistElements.Count; nI++)
                        {
                            if (oNodeTarget.m_ilistElements[nI] != m_ilistElements[nI])
                            {
                                return true;
                            }
                        }
                        break;
                    }
                    case CNS2SecurityLabelComponent_UDB.TypeInd.SET :
                    {
                        foreach (var item in m_ilistElements)
                        {
                            if (!oNodeTarget.m_ilistElements.Contains(item))
                            {
                                return true;
                            }
                        }
                        break;
                    }
                    case CNS2SecurityLabelComponent_UDB.TypeInd.TREE :
                    {
                        // Contains uses Element.Equals, so an item moved under another parent
                        // counts as missing.
                        foreach (var oElement in m_idictElements)
                        {
                            if (!oNodeTarget.m_idictElements.Contains(oElement))
                            {
                                return true;
                            }
                        }
                        break;
                    }
                }
            }
            return false;
        } // NeedRecreateTo
        #endregion

        #region Interface NeedAlterTo

        public override bool NeedAlterTo(ICNSNode newState)
        {
             // The type-specific check runs only when the base reports no alter; the cast behaves
             // as in NeedRecreateTo.
             return base.NeedAlterTo(newState) || NeedAlterTo((CNS2SecurityLabelComponent_UDB)newState);
        }
        private bool NeedAlterTo(CNS2SecurityLabelComponent_UDB oNodeTarget)
        {
            // Below V9_5 nothing here reports an alter; NeedRecreateTo reports those differences
            // as recreation instead.
            if (Connection.ServerVersion.CompareTo(CNSVersion.V9_5) >= 0)
            {
                switch (m_indType)
                {
                    case TypeInd.ARRAY:
                        {
                            // Same backward walk as NeedRecreateTo, but without the removal and
                            // order checks, and a new first element with no next item gets only
                            // [null] instead of forcing recreation; e.g. an empty current list and
                            // target [X] give X → [null].
                            var tempList = new List<string>();
                            tempList.AddRange(oNodeTarget.m_ilistElements);
                            Altering.Clear();
                            for (int n = tempList.Count - 1; n >= 0; n--)
                            {
                                if (!m_ilistElements.Contains(tempList[n]))
                                {
                                    Altering.Add(tempList[n], new List<string>());
                                    if (n == 0)
                                    {
                                        Altering[tempList[n]].Add(null);
                                        if (n + 1 < tempList.Count)
                                        {
                                            Altering[tempList[n]].Add(tempList[n + 1]);
                                        }
                                    }
                                    else
                                    {
                                        Altering[tempList[n]].Add(tempList[n - 1]);
                                    }
                                    tempList.RemoveAt(n);
                                    // Keeps going past the first new item, so Altering ends up
                                    // with the whole set of additions.
                                }
                            }
                            // Any recorded addition means an alter is needed; the map stays filled
                            // on this node after the call.
                            if (Altering.Count > 0)
                            {
                                return true;
                            }
                            break;
                        }
                    case CNS2SecurityLabelComponent_UDB.TypeInd.SET:
                        {
                            // For sets only the element count is compared here.
                            if (oNodeTarget.m_ilistElements.Count != m_ilistElements.Count)
                            {
                                return true;
                            }
                            break;
                        }
                    case CNS2SecurityLabelComponent_UDB.TypeInd.TREE:
                        {
                            var steps = Element.GetStepsForAlter(this.ElementsTree, oNodeTarget.ElementsTree);
                            // An empty step map means equal trees; a null result is not treated as
                            // an alter, because NeedRecreateTo reports it.
                            if (steps != null && steps.Count > 0)
                            {
                                return true;
                            }
                            break;
                        }
                }
            }
            return false;
        }
        #endregion
        #region Properties

        #region Type
        /// <summary>
        /// Get or set security label component type
        /// </summary>
        /// <requirements implementation="full">
        /// <requirementref ref="7abb2be5-7530-4768-b28f-7033ccd6afes"></requirementref>
        /// </requirements>
        [System.Runtime.Serialization.DataMember]
        public TypeInd Type
        {
            get { return m_indType; }
            set { m_indType = value; }
        }
        #endregion //Type
        #region Elements
        /// <summary>
        /// Add element to collection
        /// </summary>
        /// <param name="sElement">Element name</param>
        /// <seealso cref="AddElement(String,string)"/>
        /// <requirements implementation="full">
        /// <requirementref ref="24f356a7-22cb-4004-9cb3-72d6f534c27es"></requirementref>
        /// </requirements>
        public void AddElement(String sElement)
        {
            // A null parent makes the new element a root in the tree list.
            AddElement(sElement, null);
        } // AddElement

        /// <summary>
        /// Get element collection
        /// </summary>
        /// <requirements implementation="full">
        /// <requirementref ref="01153b34-e5e5-451d-bacf-028b6681bdf2"></requirementref>
        /// <requirementref ref="d2545f53-54e5-4d26-a3fb-15cd2cbe6a56"></requirementref>
        /// <requirementref ref="0aa10ba4-cf0b-403b-8d4e-6f192bef7407"></requirementref>
        /// </requirements>
        internal IList<String> Elements
        {
            // Returns the live list, not a copy, so changes made by callers affect this node.
            get { return m_ilistElements; }
        } // Elements

        /// <summary>
        /// Returns the live list; ElementsTreeSort swaps entries through this property.
        /// </summary>
        public IList<Element> ElementsTree
        {
            get { return m_idictElements; }
        }

        /// <summary>
        /// Yields the tree depth-first, each element before its children, starting from roots (null
        /// parent), with a fresh visited list on each call; e.g. [B under A, A root, C under A]
        /// yields A, B, C.
        /// </summary>
        public IEnumerable<Element> GetOrderedElements()
        {
            return GetOrderedElements(null, new List<string>());
        }
        private IEnumerable<Element> GetOrderedElements(string parent, IList<string> visitedParents)
        {
            // Each parent name is expanded only once, so an item name used twice does not list its
            // children twice and recursion cannot loop; elements not reachable from a null parent,
            // such as those in a cycle, are never yielded.
            if (visitedParents.Contains(parent))
            {
                yield break;
            }

            // Marked before the loop, so a descendant that names this parent again stops at the
            // check above.
            visitedParents.Add(parent);

            foreach (var el in m_idictElements)
            {
                if (el.Parent != parent)
                {
                    continue;
                }
                yield return el;
                foreach (var one in GetOrderedElements(el.Item, visitedParents))
                {
                    yield return one;
                }
            }
        }

        /// <summary>
        /// Add element to collection
        /// </summary>
        /// <param name="sElement">Element name</param>
        /// <param name="sParent">parent of element in list</param>
        /// <requirements implementation="full">
        /// <requirementref ref="0750c1fa-b963-4ad3-943f-3842460f03adr"></requirementref>
        /// <requirementref ref="24f356a7-22cb-4004-9cb3-72d6f534c27es2"></requirementref>
        /// </requirements>
        public void AddElement(String sElement, string sParent)
        {
            // Both lists receive the element together, keeping Elements and ElementsTree aligned.
            m_ilistElements.Add(sElement);
            m_idictElements.Add(new Element(sElement, sParent));
        }// AddElement

        /// <summary>
        /// Remove all elements from collection
        /// </summary>
        /// <requirements implementation="full">
        /// <requirementref ref="7c8b9376-0b85-4e7e-9188-1a029b085f7ces"></requirementref>
        /// </requirements>
        public void ClearElements()
        {
            m_ilistElements.Clear();
            m_idictElements.Clear();
        }// ClearElements
        #endregion //Elements

        #region Altering
        /// <summary>
        /// Recreates the map when the field is null, as it is after deserialization.
        /// </summary>
        internal Dictionary<string, List<string>> Altering { get { return m_Altering ?? (m_Altering = new Dictionary<string, List<string>>()); } }
        #endregion //Altering
        #endregion //Properties
        #region ICNSNode methods

        public override  SQLObject ItemType
        {
	         get { return SQLObject.SECURITY_LABEL_COMPONENT; }
        }

	    public override DBInd DBType
	    {
		    get { return DBInd.UDB; }
	    }// DBType

        /// <summary>
        /// Copy current object to another
        /// </summary>
        /// <param name="iNodeTarget">Target ICNSNode object</param>
	    /// <requirements implementation="full">
	    /// <requirementref ref="12b4e422-3ae9-4937-92aa-0aaf640b4c48"></requirementref>
	    /// <requirementref ref="ce6cedfa-158f-4f5b-928a-b21ca5a9f5f5"></requirementref>
	    /// <requirementref ref="26a6ae75-3e65-4e15-9cfd-fe200417262b"></requirementref>
	    /// <requirementref ref="3dccfe4b-be62-42d8-9e5a-978cfc3f994f"></requirementref>
	    /// <requirementref ref="3fd5d614-0398-441e-b0aa-d3b50458056f"></requirementref>
	    /// </requirements>
        public override void CopyTo(ICNSNode iNodeTarget)
        {
            base.CopyTo(iNodeTarget);

            // The type check runs after base.CopyTo, so for a wrong target the base copy has
            // already happened when the exception is thrown.
            CNS2SecurityLabelComponent_UDB iNode = iNodeTarget as CNS2SecurityLabelComponent_UDB; 
            if (iNode == null)
            {
                throw new ArgumentException("Wrong type.", "iNodeTarget");
            }

            iNode.m_indType = m_indType;

            // Elements are appended to whatever the target already holds; the target lists are not
            // cleared first.
            foreach (String sElement in m_ilistElements)
            {
                iNode.m_ilistElements.Add(sElement);
            }

            foreach (var oElement in m_idictElements)
            {
                // The same Element objects are added, not clones, so a later Parent change on one
                // is seen through both nodes; Altering is not copied.
                iNode.m_idictElements.Add(oElement);
            }
        } // CopyTo

        /// <summary>
        /// Overrided method from CNSNode className
        /// </summary>
        /// <param name="iNodeTarget">compare state</param>
        /// <param name="indCompareModifier">modifier for compare</param>
        /// <returns>integer compare result</returns>
        /// <requirements implementation="full">
        /// <requirementref ref="216bc1d5-ea0f-4aa4-bdfc-2a7412ec41e8"></requirementref>
        /// </requirements>
        protected override CNSNode.InnerCompareStatusInd CompareProperties(ICNSNode iNodeTarget, CNSNode.InnerCompareModifierInd indCompareModifier)
        {
            if (null == iNodeTarget)
            {
                throw new ArgumentNullException("iNodeTarget");
            }

            CNS2SecurityLabelComponent_UDB iNode = iNodeTarget as CNS2SecurityLabelComponent_UDB;
            if (iNode == null)
            {
                throw new ArgumentException("Wrong type.", "iNodeTarget");
            }

            CNSNode.InnerCompareStatusInd indStatus = CNSNode.InnerCompareStatusInd.Equal;

            // A change of kind is recreation, checked before anything else.
            if (Type != iNode.Type)
            {
                return CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
            }

            // From V9_5 every case returns directly, so the base comparison at the end runs only
            // for older servers or a Type outside the three values.
            if (Connection.ServerVersion.CompareTo(CNSVersion.V9_5) >= 0)
            {
                switch (m_indType)
                {
                    case TypeInd.ARRAY:
                        {
                            var tempList = new List<string>();
                            // Same walk as in NeedRecreateTo: removals force recreation, additions
                            // are recorded in Altering, and the remaining order must match.
                            tempList.AddRange(iNode.m_ilistElements);
                            foreach (var item in m_ilistElements)
                            {
                                if (!tempList.Contains(item))
                                {
                                    return CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                                }
                            }
                            Altering.Clear();
                            for (int n = tempList.Count - 1; n >= 0; n--)
                            {
                                if (!m_ilistElements.Contains(tempList[n]))
                                {
                                    Altering.Add(tempList[n], new List<string>());
                                    if (n == 0)
                                    {
                                        Altering[tempList[n]].Add(null);
                                        // As in NeedRecreateTo, a new first element with no next
                                        // item cannot be added by an alter.
                                        if (n + 1 >= tempList.Count)
                                        {
                                            return CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                                        }
                                        Altering[tempList[n]].Add(tempList[n + 1]);
                                    }
                                    else
                                    {
                                        Altering[tempList[n]].Add(tempList[n - 1]);
                                    }
                                    tempList.RemoveAt(n);
                                    // Keeps going past the first addition, as NeedAlterTo does, so
                                    // Altering ends up with every new item.
                                    indStatus |= CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
                                }
                            }
                            // After new items are removed, the old ones must keep their current
                            // order; any reordering is recreation.
                            for (int n = 0; n < tempList.Count; n++)
                            {
                                if (tempList[n] != m_ilistElements[n])
                                {
                                    return CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                                }
                            }
                            // Equal when nothing was added, otherwise the alter flag; base
                            // properties are not compared on this path.
                            return indStatus;
                        }
                    case CNS2SecurityLabelComponent_UDB.TypeInd.SET:
                        {
                            foreach (var item in this.Elements)
                            {
                                if (!iNode.Elements.Contains(item))
                                {
                                    return CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                                }
                            }
                            // With removals ruled out above, a different count means additions,
                            // which an alter can make.
                            if (iNode.m_ilistElements.Count != m_ilistElements.Count)
                            {
                                return CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
                            }
                            return CNSNode.InnerCompareStatusInd.Equal;
                        }
                    case CNS2SecurityLabelComponent_UDB.TypeInd.TREE:
                        {
                            // Null means recreation, a non-empty step map means an alter, and an
                            // empty one means the trees are equal.
                            var steps = Element.GetStepsForAlter(this.ElementsTree, iNode.ElementsTree);
                            if (steps == null)
                            {
                                return CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                            }
                            else if (steps.Count > 0)
                            {
                                return CNSNode.InnerCompareStatusInd.NonEqual_AlterNeeds;
                            }
                            return CNSNode.InnerCompareStatusInd.Equal;
                        }
                }
            }
            else
            {
                // On older servers any difference in count, array order, set membership or tree
                // item/parent pairs is recreation.
                if (iNode.m_indType != m_indType ||
                    iNode.m_ilistElements.Count != m_ilistElements.Count)
                {
                    return indStatus | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                } // if

                switch (m_indType)
                {
                    case CNS2SecurityLabelComponent_UDB.TypeInd.ARRAY:
                        {
                            for (int nI = 0; nI < m_ilistElements.Count; nI++)
                            {
                                if (iNode.m_ilistElements[nI] != m_ilistElements[nI])
                                {
                                    return indStatus | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                                }
                            }

                            break;
                        }
                    case CNS2SecurityLabelComponent_UDB.TypeInd.SET:
                        {
                            foreach (var item in m_ilistElements)
                            {
                                if (!iNode.m_ilistElements.Contains(item))
                                {
                                    return indStatus | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                                }
                            }

                            break;
                        }
                    case CNS2SecurityLabelComponent_UDB.TypeInd.TREE:
                        {
                            foreach (var oElement in m_idictElements)
                            {
                                if (!iNode.m_idictElements.Contains(oElement))
                                {
                                    return indStatus | CNSNode.InnerCompareStatusInd.NonEqual_RecreationNeeds;
                                }
                            }

                            break;
                        }
                }
            }

            // The base comparison's flags are merged with the element result.
            indStatus |= base.CompareProperties(iNodeTarget, indCompareModifier);

            return indStatus;
        } // CompareProperties

        /// <summary>
        /// Sorts the tree list in place, ascending by Element.CompareTo (parent, then item), and
        /// does not reorder m_ilistElements. Each swap of an out-of-order pair j &lt; i clears
        /// done, which stops both loops and restarts the scan, so it ends only after a full scan
        /// finds no misordered pair; e.g. [B under A, A root] becomes [A root, B under A], since a
        /// null parent sorts first.
        /// </summary>
        public void ElementsTreeSort()
        {
            var done = false;
            while (!done)
            {
                done = true;
                for (int i = 1; i < ElementsTree.Count && done; i++)
                {
                    for (int j = 0; j < i && done; j++)
                    {
                        if (ElementsTree[j].CompareTo(ElementsTree[i]) > 0)
                        {
                            var temp = ElementsTree[j];
                            ElementsTree[j] = ElementsTree[i];
                            ElementsTree[i] = temp;
                            done = false;
                        }
                    }
                }
            }
        }
        #endregion //ICNSNode methods
    } // class CNS2SecurityLabelComponent_UDB
} // namespace DorleRia.Schema.DB2.DBModel
