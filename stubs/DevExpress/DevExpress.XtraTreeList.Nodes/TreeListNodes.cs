// Stand-in for DevExpress (not served): only the members the parts call, over the WinForms control that does the job.
using System;
using System.Collections.Generic;
using System.Data;
using System.Collections;
using System.Windows.Forms;

namespace DevExpress.XtraTreeList.Nodes
{
    public partial class TreeListNodes : IEnumerable
    {
        private readonly TreeList _tree;
        private readonly TreeListNode _owner;
        private readonly TreeNodeCollection _inner;

        internal TreeListNodes(TreeList tree, TreeListNode owner, TreeNodeCollection inner) { _tree = tree; _owner = owner; _inner = inner; }

        public TreeListNode ParentNode { get { return _owner; } }
        public int Count { get { return _inner.Count; } }
        public TreeListNode this[int index] { get { return (TreeListNode)_inner[index].Tag; } }
        public TreeListNode FirstNode { get { return Count == 0 ? null : this[0]; } }
        public TreeListNode LastNode { get { return Count == 0 ? null : this[Count - 1]; } }
        public TreeListNode Add(object[] values)
        {
            var n = new TreeListNode(_tree, _owner, values);
            _inner.Add(n.Inner);
            return n;
        }
        public void Remove(TreeListNode node) { _inner.Remove(node.Inner); }
        public void Clear() { _inner.Clear(); }
        public int IndexOf(TreeListNode node) { return _inner.IndexOf(node.Inner); }
        public void Insert(int index, TreeListNode node) { node.ParentNode = _owner; _inner.Insert(index, node.Inner); }
        public IEnumerator GetEnumerator() { foreach (TreeNode n in _inner) yield return n.Tag; }
    }
}
