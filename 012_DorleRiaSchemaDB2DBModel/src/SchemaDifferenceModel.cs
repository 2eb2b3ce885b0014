/*
 * Compares two objects of the same type by reflection and gathers the differences into a
 * DifferenceTree. Properties opt in through the attributes at the end of the file. PropertyCompare
 * marks a value compared by its string form. PropertyCompareCompound marks a nested object,
 * compared through IModelDifferences when both sides implement it, or recursively when its type
 * carries SimplyComparable. Each difference becomes a DifferenceTreeNode that adds itself to the
 * tree's flat list and to its parent's children, and nested results are placed under a header node
 * before being merged into the outer tree.
 */
using DorleRia.Schema.Common.Pl;
using DorleRia.Schema.Common.PlInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace DorleRia.Schema.DB2.DBModel
{
    public class BasicModelComparer
    {
        /// <summary>
        /// Both objects must be non-null. Objects of different runtime types give null rather than
        /// an empty tree, and a passed pTree is appended to. Properties are paired by name, and
        /// only attributes declared directly on the source property are read.
        /// </summary>
        public static DifferenceTree GetBasicDifferences(object pSource, object pTarget, DifferenceTree pTree = null)
        {
            if (pSource.GetType() != pTarget.GetType())
                return null;

            DifferenceTree diffTree = null;

            if (pTree == null)
                diffTree = new DifferenceTree();
            else
                diffTree = pTree;

            /*get all the source properties*/
            PropertyInfo[] sourceProps = pSource.GetType().GetProperties();
            PropertyInfo[] targetProps = pTarget.GetType().GetProperties();

            foreach (PropertyInfo sourcePropIter in sourceProps)
            {
                if (sourcePropIter.CanRead == false)
                    continue;

                foreach (PropertyInfo targetPropIter in targetProps)
                {
                    if (targetPropIter.CanRead == false)
                        continue;

                    if (sourcePropIter.Name == targetPropIter.Name)
                    {
                        /*attribute is defined for this property*/
                        ComparisonMode comparisonMode = ComparisonMode.None;
                        // The first PropertyCompare ends the scan. A compound mark whose source
                        // value is null is skipped, so that property is not compared through it,
                        // whatever the target holds. A non-null value becomes CompoundSimple when
                        // its runtime type carries SimplyComparable.
                        foreach (Attribute at in sourcePropIter.GetCustomAttributes(false))
                        {
                            if (at.GetType() == typeof(PropertyCompareAttribute))
                            {
                                comparisonMode = ComparisonMode.Simple;
                                break;
                            }
                            else if (at.GetType() == typeof(PropertyCompareCompoundAttribute))
                            {
                                object oSourceAttrObject = sourcePropIter.GetValue(pSource, null);
                                if (oSourceAttrObject == null)
                                    continue;

                                comparisonMode = ComparisonMode.Compound;
                                foreach (Attribute at2 in oSourceAttrObject.GetType().GetCustomAttributes(false))
                                {
                                    if (at2.GetType() == typeof(SimplyComparableAttribute))
                                    {
                                        comparisonMode = ComparisonMode.CompoundSimple;
                                    }
                                }
                            }
                        }

                        if (comparisonMode == ComparisonMode.None)
                            continue;
                        else if (comparisonMode == ComparisonMode.Simple)
                        {
                            ComparePropertyPair(pSource, pTarget, diffTree, sourcePropIter, targetPropIter);
                        }
                        else if (comparisonMode == ComparisonMode.Compound || comparisonMode == ComparisonMode.CompoundSimple)
                        {
                            ComparePropertyPairCompound(pSource, pTarget, diffTree, sourcePropIter, targetPropIter, comparisonMode == ComparisonMode.CompoundSimple);
                        }
                    }
                }
            }

            return diffTree;
        }

        /// <summary>
        /// A null on either side records one node whose value holds the property name on each null
        /// side and an empty string on the other. For two non-null values, IModelDifferences is
        /// used when both implement it and recursion is used when simple is set; otherwise nothing
        /// is recorded. The label is propertyDisplayName or, when that is empty, the property name.
        /// </summary>
        static void ComparePropertyPairCompound(object pSource, object pTarget, DifferenceTree tree, PropertyInfo sourcePropIter, PropertyInfo targetPropIter, bool simple = false, string propertyDisplayName = "")
        {
            /*object are defined inside the root object (compound, simply comparable)*/
            object oSource = sourcePropIter.GetValue(pSource, null);
            object oTarget = targetPropIter.GetValue(pTarget, null);

            string propName = !string.IsNullOrEmpty(propertyDisplayName)
                ? propertyDisplayName
                : sourcePropIter.Name;
            string p1 = oSource == null ? sourcePropIter.Name : string.Empty;
            string p2 = oTarget == null ? targetPropIter.Name : string.Empty;
            if (oSource == null || oTarget == null)
            {
                tree.AddNode(propName, p1, p2, tree.RootNode);
            }

            else
            {
                DifferenceTree innerDiffferences = null;
                if (oSource is IModelDifferences && oTarget is IModelDifferences)
                {
                    innerDiffferences = (oSource as IModelDifferences).GetDifferences(oTarget as IModelDifferences);
                }
                else if (simple)
                {
                    innerDiffferences = GetBasicDifferences(oSource, oTarget);
                }

                if (innerDiffferences != null && innerDiffferences.HasChanges)
                {
                    // The inner differences go under a new header node that keeps weak references
                    // to the two PropertyInfo objects. That header is then merged into the outer
                    // tree, under its first parentless node when one exists.
                    DifferenceTree propertyTree = new DifferenceTree();
                    propertyTree.AddRootNode(propName, p1, p2, new WeakReference(sourcePropIter), new WeakReference(targetPropIter)); //Add root node for this property
                    propertyTree.MergeTrees(innerDiffferences);
                    tree.MergeTrees(propertyTree);
                }
            }
        }

        /// <summary>
        /// Compares by ToString with null read as an empty string, so null and an empty value count
        /// as equal. Example: PCTFree 10 against 20 records a node labelled PCTFree with values 10
        /// and 20, while equal values add nothing. In a fresh tree RootNode is null, so the node is
        /// top-level.
        /// </summary>
        static void ComparePropertyPair(object pSource, object pTarget, DifferenceTree tree, PropertyInfo sourcePropIter, PropertyInfo targetPropIter)
        {
            object sourceObject = sourcePropIter.GetValue(pSource, null);
            string source = string.Empty;
            if (sourceObject != null)
                source = sourceObject.ToString();

            object targetObject = targetPropIter.GetValue(pTarget, null);
            string target = string.Empty;
            if (targetObject != null)
                target = targetObject.ToString();

            if (source != target)
            {
                string displayText = sourcePropIter.Name;
                string source1 = source;
                string target1 = target;
                tree.AddNode(displayText, source1, target1, tree.RootNode);
            }
        }

    }

    /// <summary>
    /// Keeps every node, at any depth, in one flat list in insertion order, alongside a root node
    /// that only AddRootNode sets.
    /// </summary>
    public class DifferenceTree
    {
        private List<DifferenceTreeNode> m_treeList;

        /// <summary>
        /// A lone header node is not a change. Example: a tree holding only a header gives false,
        /// while a header plus one property node, or a single non-header node, gives true.
        /// </summary>
        public bool HasChanges
        {
            get
            {
                if (m_treeList.Count == 0)
                    return false;

                if (m_treeList.Count == 1)
                {
                    DifferenceTreeNode node = m_treeList[0];
                    if (node.IsHeader)
                        return false;
                    else
                        return true;
                }

                if (m_treeList.Count > 1)
                    return true;

                return false;
            }
        }

        public List<DifferenceTreeNode> DifferenceTreeList
        {
            get { return m_treeList; }
        }

        private DifferenceTreeNode m_root;
        public DifferenceTreeNode RootNode
        {
            get { return m_root; }
        }

        public DifferenceTree()
        {
            m_treeList = new List<DifferenceTreeNode>();
        }

        /// <summary>
        /// The node constructor itself appends the node to this tree's list and to the parent's
        /// children; a null parent makes it top-level.
        /// </summary>
        public DifferenceTreeNode AddNode(string pDisplayText, string pValue1, string pValue2, DifferenceTreeNode pParentNode)
        {
            var node = new DifferenceTreeNode(pDisplayText, pValue1, pValue2, pParentNode, m_treeList, null, null, false);
            return node;
        }

        /// <summary>
        /// The root node is a header node. A second call throws InvalidOperationException.
        /// </summary>
        public DifferenceTreeNode AddRootNode(string pDisplayText, string pValue1, string pValue2, WeakReference pSourceNodeReference, WeakReference pTargetNodeReference)
        {
            var node = new DifferenceTreeNode(pDisplayText, pValue1, pValue2, null, m_treeList, pSourceNodeReference, pTargetNodeReference, true);
            if (m_root != null)
            {
                throw new InvalidOperationException("Attempt to override existing root node.");
            }
            m_root = node;
            return node;
        }

        /// <summary>
        /// Nodes are shared by reference, not copied, and their Parent is overwritten; a null or
        /// change-free tree is ignored. Every parentless node of pTree becomes a child of the first
        /// parentless node in this list, whether that is a header or a plain difference. When this
        /// list has no parentless node, they stay top-level.
        /// </summary>
        public void MergeTrees(DifferenceTree pTree)
        {
            if (pTree == null)
                return;

            if (pTree.HasChanges == false)
                return;

            DifferenceTreeNode sameLevelNode = null;
            foreach (DifferenceTreeNode nodeIter in m_treeList)   //add root node if existing tree has root node
            {
                if (nodeIter.Parent == null)
                {
                    sameLevelNode = nodeIter;
                    break;
                }
            }

            foreach (DifferenceTreeNode nodeIter in pTree.DifferenceTreeList)
            {
                /*add root node as child node of existing tree*/
                if (nodeIter.Parent == null && sameLevelNode != null)
                {
                    nodeIter.Parent = sameLevelNode;    //set parent
                    sameLevelNode.Children.Add(nodeIter); //add child
                }
                m_treeList.Add(nodeIter);       //add to list
            }
        }

        /// <summary>
        /// Unlike the one-argument overload, this one has no null or HasChanges checks. It attaches
        /// every parentless node under pParentNode, which must be non-null whenever such a node
        /// exists.
        /// </summary>
        public void MergeTrees(DifferenceTree pTree, DifferenceTreeNode pParentNode)
        {
            foreach (DifferenceTreeNode nodeIter in pTree.DifferenceTreeList)
            {
                /*add root node as child node of existing tree*/
                if (nodeIter.Parent == null)
                {
                    nodeIter.Parent = pParentNode;    //set parent
                    pParentNode.Children.Add(nodeIter); //add child
                }
                m_treeList.Add(nodeIter);       //add to list
            }
        }
    }

    public class DifferenceTreeNode
    {
        public List<DifferenceTreeNode> TreeList { get; set; }

        public DifferenceTreeNode Parent { get; set; }
        public List<DifferenceTreeNode> Children { get; set; }

        public string DisplayText { get; set; }
        public string Value1 { get; set; }
        public string Value2 { get; set; }

        public WeakReference SourceNodeReference { get; set; }
        public WeakReference TargetNodeReference { get; set; }

        public bool IsHeader { get; set; }


        /// <summary>
        /// Blank means null, empty or whitespace. Example: "10" and "" give LEFT_ONLY, "" and "10"
        /// give RIGHT_ONLY, two blanks give the enum's default member, "10" and "10" give EQUAL,
        /// and "10" and "20" give DIFFERENT.
        /// </summary>
        public string CompareStatusString
        {
            get
            {
                string value1 = Value1;
                string value2 = Value2;

                if (string.IsNullOrWhiteSpace(value1) == false && string.IsNullOrWhiteSpace(value2))
                    return CompareStatus.LEFT_ONLY.ToString();
                else if (string.IsNullOrWhiteSpace(value1) && string.IsNullOrWhiteSpace(value2) == false)
                    return CompareStatus.RIGHT_ONLY.ToString();
                else if (string.IsNullOrWhiteSpace(value1) && string.IsNullOrWhiteSpace(value2))
                    return default(CompareStatus).ToString();
                else if (value1 == value2)
                    return CompareStatus.EQUAL.ToString();
                else
                    return CompareStatus.DIFFERENT.ToString();
            }
        }

        /// <summary>
        /// Children must exist before the parent's AddChild runs. pTreeList must be non-null, since
        /// the node adds itself to it last.
        /// </summary>
        public DifferenceTreeNode(string pDisplayText, string pValue1, string pValue2, DifferenceTreeNode pParent, List<DifferenceTreeNode> pTreeList, WeakReference pSourceNodeReference, WeakReference pTargetNodeReference, bool pIsHeader)
        {
            this.DisplayText = pDisplayText;
            this.Value1 = pValue1;
            this.Value2 = pValue2;

            this.SourceNodeReference = pSourceNodeReference;
            this.TargetNodeReference = pTargetNodeReference;
            this.IsHeader = pIsHeader;

            this.TreeList = pTreeList;
            this.Parent = pParent;

            this.Children = new List<DifferenceTreeNode>();
            if (this.Parent != null)
                this.Parent.AddChild(this);

            this.TreeList.Add(this);
        }

        public void AddChild(DifferenceTreeNode pChild)
        {
            this.Children.Add(pChild);
        }

    }

    // metadata tags
    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class PropertyCompareAttribute : Attribute
    {
        /// <summary>
        /// Marks a property for ComparePropertyPair. BasicModelComparer matches this exact
        /// attribute type on the property itself.
        /// </summary>
        public PropertyCompareAttribute()
        {
        }
    }

    [AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = true)]
    public sealed class PropertyCompareCompoundAttribute : Attribute
    {
        public string DisplayName { get; private set; }
        /// <summary>
        /// BasicModelComparer treats a property with this mark as a nested object, compared only
        /// when its source value is non-null.
        /// </summary>
        public PropertyCompareCompoundAttribute() : base() { }
        public PropertyCompareCompoundAttribute(string displayName) : this()
        {
            DisplayName = displayName;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct, Inherited = false, AllowMultiple = true)]
    public sealed class SimplyComparableAttribute : Attribute
    {
        /// <summary>
        /// Read from the runtime type of a nested value, this mark turns a compound comparison into
        /// a recursive call to GetBasicDifferences.
        /// </summary>
        public SimplyComparableAttribute()
        {
        }
    }
}
