/*
 * Adds multi-selection to a tree view by keeping its own list of selected nodes and painting them
 * with the system highlight colours. Mouse-down records whether the right button was used and
 * picks the node under the pointer. The selection events then apply the Ctrl, Shift and
 * plain-click rules to that list. Before a node is painted, its original colours are stored by
 * node text in NodeCustomFormats, and ClearNodes puts them back. PreviousSelection keeps a copy of
 * the selection so that a Ctrl-click on a selected node can rebuild the list without it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace Quest.Toad.DimensionalBrowser
{
    public class CustomTreeUC : TreeView
    {
        /// <summary>
        /// Anchor for Shift ranges; set by plain left clicks and moved to the clicked node after
        /// each Shift click.
        /// </summary>
        private TreeNode m_firstSelNode = null;
        /// <summary>
        /// Set in OnMouseDown before the selection events run, so those events can tell a
        /// right-click from a left-click.
        /// </summary>
        private bool IsRightMouseClick = false;
        private ArrayList m_SelectedNodes = null;
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Original colours keyed by node Text, so nodes with equal text share one saved entry and
        /// the first colours saved for that text win.
        /// </summary>
        public Dictionary<string, TreeNodeCustomFormat> NodeCustomFormats = new Dictionary<string, TreeNodeCustomFormat>();
        /// <summary>
        /// Copy of the selection taken before a change, used to restore the other nodes when one is
        /// Ctrl-clicked off.
        /// </summary>
        public ArrayList PreviousSelection = new ArrayList();

        public CustomTreeUC()
        {
            InitializeComponent();
            m_SelectedNodes = new ArrayList();
        }

        /// <summary>
        /// When true, OnBeforeSelect keeps the old copy in PreviousSelection, and a plain left
        /// click does not select the node under the pointer.
        /// </summary>
        public bool DoNotDisturb { get; set; }

        public ArrayList SelectedNodes
        {
            get { return m_SelectedNodes; }
            set { m_SelectedNodes = value; }
        }

        /// <summary>
        /// Replaces the tracked list with the given nodes and highlights them, saving each node's
        /// colours first unless its text already has an entry.
        /// </summary>
        public void RetainSelection(ArrayList nodelist)
        {
            m_SelectedNodes.Clear();

            foreach (var node in nodelist)
            {
                TreeNode tn = node as TreeNode;
                if (!NodeCustomFormats.ContainsKey(tn.Text))
                {
                    NodeCustomFormats.Add(tn.Text, new TreeNodeCustomFormat(tn.BackColor, tn.ForeColor));
                }

                tn.BackColor = SystemColors.Highlight;
                tn.ForeColor = SystemColors.HighlightText;
                m_SelectedNodes.Add(tn);
            }
        }

        /// <summary>
        /// Saves colours before the native selection changes; a Ctrl-click on an already selected
        /// node is cancelled here and handled as a deselect.
        /// </summary>
        protected override void OnBeforeSelect(TreeViewCancelEventArgs e)
        {
            if (!DoNotDisturb)
            {
                PreviousSelection.Clear();

                if (m_SelectedNodes != null)
                {
                    PreviousSelection.AddRange(m_SelectedNodes);
                }
            }

            if (m_SelectedNodes == null)
            {
                m_SelectedNodes = new ArrayList();
            }

            foreach (TreeNode n in m_SelectedNodes)
            {
                if (!NodeCustomFormats.ContainsKey(n.Text))
                {
                    NodeCustomFormats.Add(n.Text, new TreeNodeCustomFormat(n.BackColor, n.ForeColor));
                }
            }

            if (!NodeCustomFormats.ContainsKey(e.Node.Text))
            {
                NodeCustomFormats.Add(e.Node.Text, new TreeNodeCustomFormat(e.Node.BackColor, e.Node.ForeColor));
            }

            base.OnBeforeSelect(e);

            // Ctrl left-click on a selected node: cancel the native selection, restore all
            // colours, then rebuild the list from the copy minus this node and repaint it. With A,
            // B and C selected, a click on B leaves A and C.
            if (Control.ModifierKeys == Keys.Control && m_SelectedNodes.Contains(e.Node) && !IsRightMouseClick)
            {
                e.Cancel = true;
                ClearNodes();
                PreviousSelection.Remove(e.Node);
                m_SelectedNodes.AddRange(PreviousSelection);
                PaintNodes();
            }
            else if (Control.ModifierKeys == Keys.Control && m_SelectedNodes.Contains(e.Node) && IsRightMouseClick)
            {
                e.Cancel = true;
            }
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            if (m_SelectedNodes == null)
            {
                m_SelectedNodes = new ArrayList();
            }

            // Ctrl toggles the node: it is added if absent; if present, all colours are restored
            // and the list is emptied.
            if (Control.ModifierKeys == Keys.Control)
            {
                if (!m_SelectedNodes.Contains(e.Node))
                {
                    m_SelectedNodes.Add(e.Node);
                }
                else
                {
                    ClearNodes();
                    m_SelectedNodes.Remove(e.Node);
                }

                PaintNodes();
                
            }
            else if (Control.ModifierKeys == Keys.Shift)
            {
                TreeNode start = m_firstSelNode;
                TreeNode end = e.Node;

                if (!m_SelectedNodes.Contains(end))
                {
                    m_SelectedNodes.Add(end);
                }

                if (start != null && start != end)
                {
                    ArrayList nodesBetween = Traverse(start, end);
                    foreach (TreeNode n in nodesBetween)
                    {
                        if (!m_SelectedNodes.Contains(n))
                        {
                            m_SelectedNodes.Add(n);
                        }
                    }
                }

                PreviousSelection.Clear();
                PreviousSelection.AddRange(m_SelectedNodes);
                
                PaintNodes();
                
                m_firstSelNode = e.Node;
            }
            else if (!IsRightMouseClick)
            {
                if (m_SelectedNodes != null && m_SelectedNodes.Count > 0)
                {
                    ClearNodes();
                }

                m_SelectedNodes.Add(e.Node);
                m_firstSelNode = e.Node;
            }
            else if (!m_SelectedNodes.Contains(e.Node))
            {
                ClearNodes();
                m_SelectedNodes.Add(e.Node);
            }
            base.OnAfterSelect(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                IsRightMouseClick = true;
                // Selecting the node under the pointer raises the select events while
                // IsRightMouseClick is true.
                SelectedNode = GetNodeAt(e.Location);
            }
            else
            {
                IsRightMouseClick = false;
                if (Control.ModifierKeys == Keys.Control)
                {
                    // Resets the current node so that the click that follows selects the clicked
                    // node anew and reaches the select handlers.
                    SelectedNode = null;
                }
                else if (!DoNotDisturb)
                {
                    SelectedNode = GetNodeAt(e.Location);
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// Returns the nodes between first and last in visible order, or an empty list if they are
        /// on different levels or neither reaches the other. It walks down from first and, failing
        /// that, down from last. With visible siblings A, B, C, D, first = C and last = A: the walk
        /// from C collects only D, then the walk from A gives [B, C]. The walk includes the reached
        /// end but not the start, and it also picks up children of expanded nodes in between.
        /// </summary>
        private ArrayList Traverse(TreeNode first, TreeNode last)
        {
            ArrayList items = new ArrayList();

            // validate nodes are on the same level
            if (first.Level != last.Level)
                return items;

            // traverse down
            TreeNode current = first;
            bool found = false;
            while (current.NextVisibleNode != null)
            {
                current = current.NextVisibleNode;
                items.Add(current);
                found = current == last;
                if (found)
                    break;
            }

            // if end node not found, traverse down from the end node
            if (!found)
            {
                items.Clear();
                current = last;
                while (current.NextVisibleNode != null)
                {
                    current = current.NextVisibleNode;
                    items.Add(current);
                    found = current == first;
                    if (found)
                        break;
                }
            }

            // clear items if both were not found
            if (!found)
                items.Clear();

            return items;
        }

        /// <summary>
        /// Restores saved colours and removes their entries so the next paint saves fresh ones.
        /// Nodes without an entry get the control's colours. The finally block empties the list
        /// even if restoring throws.
        /// </summary>
        private void ClearNodes()
        {
            try
            {
                foreach (TreeNode tn in m_SelectedNodes)
                {
                    if (NodeCustomFormats.ContainsKey(tn.Text))
                    {
                        tn.BackColor = NodeCustomFormats[tn.Text].backColor;
                        tn.ForeColor = NodeCustomFormats[tn.Text].foreColor;
                        NodeCustomFormats.Remove(tn.Text);
                    }
                    else
                    {
                        tn.BackColor = BackColor; 
                        tn.ForeColor = ForeColor;
                    }
                }
            }
            finally
            {
                m_SelectedNodes.Clear();
            }
        }

        /// <summary>
        /// Saves each node's colours unless its text already has an entry, then applies the
        /// highlight.
        /// </summary>
        private void PaintNodes()
        {
            foreach (TreeNode tn in m_SelectedNodes)
            {
                if (!NodeCustomFormats.ContainsKey(tn.Text))
                {
                    NodeCustomFormats.Add(tn.Text, new TreeNodeCustomFormat(tn.BackColor, tn.ForeColor));
                }
                tn.BackColor = SystemColors.Highlight;
                tn.ForeColor = SystemColors.HighlightText;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }

    }

    /// <summary>
    /// Holder for a node's original back and fore colours, kept until ClearNodes restores them.
    /// </summary>
    public class TreeNodeCustomFormat
    {
        public Color backColor;
        public Color foreColor;

        public TreeNodeCustomFormat(Color backColor, Color foreColor)
        {
            this.backColor = backColor;
            this.foreColor = foreColor;
        }

    }
}
