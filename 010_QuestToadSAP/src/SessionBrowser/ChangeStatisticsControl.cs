/*
 * Shows each statistic calculator as a checkable leaf in a folder tree, and writes every checkbox
 * change straight into that calculator's Visible flag. InitStatisticTreeList builds the tree from
 * each calculator's ParentFolder path through AppendTreeNode, which uses FindTreeNode to keep node
 * names unique. The AfterCheckNode handler pushes a new state down to the children and up to the
 * parents. It undoes the check when more than 15 calculators would be visible. Restore Defaults
 * resets the calculators through the manager and rebuilds the tree, while Ok and Cancel only close
 * the hosting Slider.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.Controls;
using Quest.Toad.Gui.Confirmations;
using Quest.Toad.TreeList;

namespace Quest.Toad.SAP.SessionBrowser
{
    public class ChangeStatisticsControl : BaseUserControl
    { 
        /// <summary>
        /// Column bound to the "name" field that every node lookup compares against; it is created
        /// on the first build only, and the search for an existing "name" column in
        /// InitStatisticTreeList keeps it from being added twice.
        /// </summary>
        private DevExpress.XtraTreeList.Columns.TreeListColumn columnName;
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Nodes for the last entry of a calculator's path carry that calculator in Tag; folder
        /// nodes built from earlier path entries carry null.
        /// </summary>
        private ToadTreeList statisticsTreeList;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.SimpleButton simpleButtonRestoreDefaults;
        private DevExpress.XtraEditors.SimpleButton simpleButtonCancel;
        private DevExpress.XtraEditors.SimpleButton simpleButtonOk;

        public ChangeStatisticsControl()
        {
            // 该调用是 Windows.Forms 窗体设计器所必需的。
            InitializeComponent();
            InitStatisticTreeList();
        }

        private void InitStatisticTreeList()
        {
            // On a rebuild the first root node is kept and only its children are cleared, so the
            // root path entry is found again instead of being appended twice.
            if (this.statisticsTreeList.Nodes.Count >= 1)
            {
                statisticsTreeList.Nodes[0].Nodes.Clear();
            }
            bool exist = false;
            foreach (DevExpress.XtraTreeList.Columns.TreeListColumn tlc in statisticsTreeList.Columns)
            {
                if (tlc.FieldName.Equals("name"))
                {
                    exist = true;
                    break;
                }
            }
            if (!exist)
            {
                columnName = new DevExpress.XtraTreeList.Columns.TreeListColumn();
                columnName.Caption = String.Empty;
                columnName.FieldName = "name";
                columnName.Visible = true;
                columnName.VisibleIndex = 1;
                columnName.OptionsColumn.AllowEdit = false; // 不允许更改节点的值
                statisticsTreeList.Columns.AddRange(new DevExpress.XtraTreeList.Columns.TreeListColumn[] { columnName });
                statisticsTreeList.OptionsView.ShowCheckBoxes = true;
            }
            IStatisticDataCalculator[] calculators = StatisticDataCalculatorManager.Instance.GetCalculators();
            foreach (IStatisticDataCalculator calculator in calculators)
            {
                List<string> parentNode = calculator.ParentFolder;
                // Walks the path top-down: entry 0 becomes or matches a top-level node, each later
                // entry is placed under the entry before it, and only the last entry receives the
                // calculator. Example: path [Server, Memory, Cache] adds Server, then Memory under
                // Server, then Cache under Memory tagged with the calculator; a one-entry path
                // adds a folder with no calculator.
                for (int i = 0; i < parentNode.Count; i++)
                {
                    string node = parentNode[i];
                    if (i == 0)
                    {
                        AppendTreeNode(null, node, null);
                    }
                    else if (i == parentNode.Count - 1)
                    {
                        AppendTreeNode(parentNode[i - 1], node, calculator);
                    }
                    else
                    {
                        AppendTreeNode(parentNode[i - 1], node, null);
                    }
                }
            }
            this.statisticsTreeList.AfterCheckNode += new NodeEventHandler(statisticTreeList_AfterCheckNode);
            statisticsTreeList.ExpandAll();
        }

        /// <summary>
        /// Resolves the parent by name; when pNodeName is null or not in the tree, it looks up
        /// nodeName itself, and if that also fails the node is added at top level. Otherwise a
        /// child is added under the found parent only when no searched node already has nodeName,
        /// so folders shared by several calculators are created once and a second calculator with
        /// an existing name is not added. The check box starts checked only for a visible
        /// calculator.
        /// </summary>
        private void AppendTreeNode(string pNodeName, string nodeName, IStatisticDataCalculator cal)
        {
            TreeListNode childNode = null;
            TreeListNode parentNode = FindTreeNode(pNodeName);
            if (parentNode == null)
            {
                parentNode = FindTreeNode(nodeName);
            }
            if (parentNode == null)
            {
                childNode = statisticsTreeList.AppendNode(new object[] { nodeName }, null);
                childNode.SetValue("name", nodeName);
                childNode.Tag = cal;
                if (cal != null && cal.Visible)
                {
                    childNode.CheckState = CheckState.Checked;
                }
                else
                {
                    childNode.CheckState = CheckState.Unchecked;
                }
            }
            else
            {
                TreeListNode childNode2 = FindTreeNode(nodeName);
                // The first test covers the fallback above, where parentNode is the node named
                // nodeName itself.
                if (!parentNode.GetValue("name").ToString().Equals(nodeName) && childNode2 == null)
                {
                    childNode = statisticsTreeList.AppendNode(new object[] { nodeName }, parentNode);
                    childNode.SetValue("name", nodeName);
                    childNode.Tag = cal;
                    if (cal != null && cal.Visible)
                    {
                        childNode.CheckState = CheckState.Checked;
                    }
                    else
                    {
                        childNode.CheckState = CheckState.Unchecked;
                    }
                }
            }
        }

        /// <summary>
        /// Searches only under the first top-level node, checking it and then its descendants
        /// depth-first, and returns the first match; a null or empty name and an empty tree both
        /// give null.
        /// </summary>
        private TreeListNode FindTreeNode(string nodeName)
        {
            if (String.IsNullOrEmpty(nodeName))
            {
                return null;
            }
            if (statisticsTreeList.Nodes.Count == 0)
            {
                return null;
            }
            TreeListNode rootNode = statisticsTreeList.Nodes[0];
            if (rootNode.GetValue("name").ToString().Equals(nodeName))
            {
                return rootNode;
            }
            for (int rootNodeIndex = 0; rootNodeIndex < rootNode.Nodes.Count; rootNodeIndex++)
            {
                TreeListNode node = rootNode.Nodes[rootNodeIndex];
                if (node.GetValue("name").ToString().Equals(nodeName))
                {
                    return node;
                }
                else
                {
                    node = FindSubTreeNode(node, nodeName);
                    if (node != null)
                    {
                        return node;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Depth-first search below pNode: each child is compared before its own subtree is
        /// searched, and null means no match anywhere in that subtree.
        /// </summary>
        private TreeListNode FindSubTreeNode(TreeListNode pNode, string nodeName)
        {
            if (pNode == null)
            {
                return null;
            }
            for (int childIndex = 0; childIndex < pNode.Nodes.Count; childIndex++)
            {
                TreeListNode node = pNode.Nodes[childIndex];
                if (node.GetValue("name").ToString().Equals(nodeName))
                {
                    return node;
                }
                else
                {
                    node = FindSubTreeNode(node, nodeName);
                    if (node != null)
                    {
                        return node;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// Calculator visibility has already been changed while boxes were toggled, so Ok only
        /// closes the hosting Slider.
        /// </summary>
        private void simpleButtonOk_Click(object sender, EventArgs e)
        {
            if (Parent is Slider)
            {
                ((Slider)Parent).Close();
            }
        }

        /// <summary>
        /// Does the same as Ok; it does not restore earlier check states or Visible flags.
        /// </summary>
        private void simpleButtonCancel_Click(object sender, EventArgs e)
        {
            if (Parent is Slider)
            {
                ((Slider)Parent).Close();
            }
        }

        /// <summary>
        /// The state is propagated first, because the limit check counts the Visible flags that
        /// propagation sets. Example: with 14 visible calculators, checking a folder holding two
        /// unchecked leaves makes 16, so the message is shown, the folder and its leaves are
        /// unchecked and its ancestors are recomputed from that unchecked state.
        /// </summary>
        private void statisticTreeList_AfterCheckNode(object sender, NodeEventArgs e)
        {
            SetCheckedChildNodes(e.Node, e.Node.CheckState);
            SetCheckedParentNodes(e.Node, e.Node.CheckState);
            if (e.Node.Checked)
            {
                int count = 0;
                foreach (IStatisticDataCalculator cal in StatisticDataCalculatorManager.Instance.GetCalculators())
                {
                    if (cal.Visible)
                    {
                        count += 1;
                    }
                }
                if (count > 15)
                {
                    ConfirmationForm.Show(this, ConfirmationButtons.OK, "Exceed limitation", "Sorry,can't select nodes more than 15.");
                    e.Node.Checked = false;
                    SetCheckedChildNodes(e.Node, CheckState.Unchecked);
                    SetCheckedParentNodes(e.Node, CheckState.Unchecked);
                }
            }
        }

        /// <summary>
        /// Sets the node's own calculator flag, plus every descendant's CheckState and calculator
        /// Visible flag; the node's own CheckState is left as the caller or the tree set it.
        /// </summary>
        private void SetCheckedChildNodes(TreeListNode node, CheckState check)
        {
            if (node.Tag != null)
            {
                ((IStatisticDataCalculator)node.Tag).Visible = check == CheckState.Checked;
            }
            for (int i = 0; i < node.Nodes.Count; i++)
            {
                node.Nodes[i].CheckState = check;
                if (node.Nodes[i].Tag != null)
                {
                    ((IStatisticDataCalculator)node.Nodes[i].Tag).Visible = check == CheckState.Checked;
                }
                SetCheckedChildNodes(node.Nodes[i], check);
            }
        }

        /// <summary>
        /// Walks up to the top: a parent becomes Indeterminate when any of its children differs
        /// from check, otherwise it takes check, and the same check is passed upward, so once a
        /// level is mixed each ancestor above it also becomes Indeterminate. A tagged parent's
        /// Visible follows check even when the parent ends up Indeterminate.
        /// </summary>
        private void SetCheckedParentNodes(TreeListNode node, CheckState check)
        {
            if (node.ParentNode != null)
            {
                bool b = false;
                foreach (TreeListNode item in node.ParentNode.Nodes)
                {
                    if (!check.Equals(item.CheckState))
                    {
                        b = !b;
                        break;
                    }
                }
                node.ParentNode.CheckState = b ? CheckState.Indeterminate : check;
                if (node.ParentNode.Tag != null)
                {
                    ((IStatisticDataCalculator)node.ParentNode.Tag).Visible = check == CheckState.Checked;
                }
                SetCheckedParentNodes(node.ParentNode, check);  // recursive
            }
        }

        /// <summary>
        /// The manager is reset first so that the rebuilt tree reads the default Visible flags into
        /// its check boxes.
        /// </summary>
        private void simpleButtonRestoreDefaults_Click(object sender, EventArgs e)
        {
            StatisticDataCalculatorManager.Instance.RestoreDefaults();
            InitStatisticTreeList();
        }

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.statisticsTreeList = new Quest.Toad.TreeList.ToadTreeList();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.simpleButtonCancel = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonOk = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButtonRestoreDefaults = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.statisticsTreeList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // statisticsTreeList
            // 
            this.statisticsTreeList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.statisticsTreeList, "");
            this.helpTopicProvider.SetHelpTopic(this.statisticsTreeList, "");
            this.statisticsTreeList.Location = new System.Drawing.Point(0, 0);
            this.statisticsTreeList.Name = "statisticsTreeList";
            this.statisticsTreeList.OptionsBehavior.AllowIncrementalSearch = true;
            this.statisticsTreeList.OptionsBehavior.AutoNodeHeight = false;
            this.statisticsTreeList.OptionsPrint.UsePrintStyles = true;
            this.statisticsTreeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.statisticsTreeList.Size = new System.Drawing.Size(770, 372);
            this.statisticsTreeList.TabIndex = 0;
            this.statisticsTreeList.TreeLineStyle = DevExpress.XtraTreeList.LineStyle.Solid;
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.simpleButtonCancel);
            this.panelControl1.Controls.Add(this.simpleButtonOk);
            this.panelControl1.Controls.Add(this.simpleButtonRestoreDefaults);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(0, 372);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(770, 35);
            this.panelControl1.TabIndex = 1;
            // 
            // simpleButtonCancel
            // 
            this.simpleButtonCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile(this.simpleButtonCancel, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonCancel, "");
            this.simpleButtonCancel.Location = new System.Drawing.Point(699, 7);
            this.simpleButtonCancel.Name = "simpleButtonCancel";
            this.simpleButtonCancel.Size = new System.Drawing.Size(66, 23);
            this.simpleButtonCancel.TabIndex = 3;
            this.simpleButtonCancel.Text = "Cancel";
            this.simpleButtonCancel.Click += new System.EventHandler(this.simpleButtonCancel_Click);
            // 
            // simpleButtonOk
            // 
            this.simpleButtonOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.helpTopicProvider.SetHelpFile(this.simpleButtonOk, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonOk, "");
            this.simpleButtonOk.Location = new System.Drawing.Point(624, 7);
            this.simpleButtonOk.Name = "simpleButtonOk";
            this.simpleButtonOk.Size = new System.Drawing.Size(69, 23);
            this.simpleButtonOk.TabIndex = 2;
            this.simpleButtonOk.Text = "Ok";
            this.simpleButtonOk.Click += new System.EventHandler(this.simpleButtonOk_Click);
            // 
            // simpleButtonRestoreDefaults
            // 
            this.helpTopicProvider.SetHelpFile(this.simpleButtonRestoreDefaults, "");
            this.helpTopicProvider.SetHelpTopic(this.simpleButtonRestoreDefaults, "");
            this.simpleButtonRestoreDefaults.Location = new System.Drawing.Point(3, 5);
            this.simpleButtonRestoreDefaults.Name = "simpleButtonRestoreDefaults";
            this.simpleButtonRestoreDefaults.Size = new System.Drawing.Size(96, 23);
            this.simpleButtonRestoreDefaults.TabIndex = 0;
            this.simpleButtonRestoreDefaults.Text = "Restore Defaults";
            this.simpleButtonRestoreDefaults.Click += new System.EventHandler(this.simpleButtonRestoreDefaults_Click);
            // 
            // ChangeStatisticsControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.statisticsTreeList);
            this.Controls.Add(this.panelControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ChangeStatisticsControl";
            this.Size = new System.Drawing.Size(770, 407);
            ((System.ComponentModel.ISupportInitialize)(this.statisticsTreeList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
