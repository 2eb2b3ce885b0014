/*
 * A checkable list of the distinct values of one FactColumn, headed by an "All" node, that the
 * user ticks to build an include or exclude filter. The constructor and ReinitializeValues fill
 * the tree, the AfterCheckNode handler keeps the "All" node and the value nodes in step, and a
 * search box narrows the visible rows through the FilterNode handler. Callers read the choice
 * through CheckedValues, Include and AllSelected, and set it through CheckedValues, SetFilter or
 * Include. The close button raises FilterClosed, and QuickFilterChanged passes straight through to
 * the combo box's EditValueChanged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraNavBar;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Columns;
using DevExpress.XtraTreeList.Nodes;
using Quest.Toad.TreeList;
using DevExpress.Data.Filtering;
using Quest.Analytics.Model;

namespace Quest.Toad.DimensionalBrowser
{
    using System.Windows.Forms;

    public partial class DimFilterListControl : UserControl
    {
        /// <summary>
        /// The column whose values this list filters; it is set once in the constructor.
        /// </summary>
        public FactColumn Column;
        public NavBarGroup Group;
        /// <summary>
        /// The first node in the tree, holding the text "All"; every loop over value nodes compares
        /// against it and skips it.
        /// </summary>
        private TreeListNode allNode;

        public DimFilterListControl(FactColumn col, List<object> values)
        {
            InitializeComponent();

            // When Util.Global reports InvokeRequired, the image assignment runs through
            // Util.Global.Invoke; otherwise it runs directly on this thread.
            if (Util.Global.InvokeRequired)
                Util.Global.Invoke((Action) SetButtonImagesInternal);
            else
                SetButtonImagesInternal();

            //Handler
            closeButton.Click += closeButton_Click;

          
            toadTreeList1.NodeCellStyle += toadTreeList1_NodeCellStyle;

            Column = col;
            // "All" is added before the values so it always stays the top row.
            allNode = this.toadTreeList1.Nodes.Add(new object[] { "All" });
            // Values are ordered by their string form, so numbers sort as text: 10 comes before 9.
            foreach (var v in values.OrderBy(Convert.ToString))
            {
                this.toadTreeList1.Nodes.Add(new object[] { v });
            }

            // Everything starts checked. The AfterCheckNode handler is attached only afterwards,
            // so this initial CheckAll does not run it.
            this.toadTreeList1.CheckAll();

            this.toadTreeList1.AfterCheckNode += toadTreeList1_AfterCheckNode;

            this.toadTreeList1.FilterNode += toadTreeList1_FilterNode;

            this.textEdit1.TextChanged += searchLookUpEdit1_TextChanged;
        }

        private void SetButtonImagesInternal()
        {
            closeButton.ImageList = Util.Global.ImageList;
            closeButton.ImageIndex = 792;
        }

        public void ReinitializeValues(List<object> values)
        {
            toadTreeList1.BeginUpdate();
            //save what was checked because ClearNodes removes the check
            List<Object> nodeValues = new List<object>();
            // The "All" state is kept apart from the value list so it can be restored on the new
            // "All" node.
            bool checkAll = this.allNode.Checked;
            foreach (TreeListNode tln in toadTreeList1.Nodes)
            {
                // tln[0] of the old "All" node is the string "All", so that string is also kept in
                // nodeValues.
                if (tln.Checked)
                    nodeValues.Add(tln[0]);
            }

            toadTreeList1.ClearNodes();
            //add all node
            allNode = this.toadTreeList1.Nodes.Add(new object[] { "All" });
            allNode.Checked = checkAll;
            // Sorts the caller's list in place by string form, matching the constructor's order.
            values.Sort((x, y) => string.Compare(Convert.ToString(x), Convert.ToString(y)));

            foreach (var v in values)
            {
                // A value stays checked only if an equal object was checked before; values that
                // were not in the old list start unchecked even when "All" was checked.
                TreeListNode newNode = this.toadTreeList1.Nodes.Add(new object[] { v });
                //Keep the values that were checked.
                if (nodeValues.Contains(v))
                {
                    newNode.Checked = true;
                }
            }

            toadTreeList1.EndUpdate();
        }

        void toadTreeList1_FilterNode(object sender, FilterNodeEventArgs e)
        {
            // Wildcards: "abc" matches only "abc" exactly, "*abc" matches text ending in "abc",
            // "abc*" matches text starting with "abc", and "*abc*" matches text containing "abc".
            // The "All" node is filtered like any other row.
            var filterString = this.textEdit1.Text;
            var displayCellValue = e.Node.GetDisplayText(0);
            // An empty search shows every node.
            if (string.IsNullOrEmpty(filterString) == true)
            {
                e.Node.Visible = true;
                e.Handled = true;
            }
            else
            {
                if (filterString.StartsWith("*") == false && filterString.EndsWith("*") == false)
                {
                    e.Node.Visible = filterString.Equals(displayCellValue);
                }
                else if (filterString.StartsWith("*") == true && filterString.EndsWith("*") == false)
                {
                    filterString = filterString.Substring(1);
                    e.Node.Visible = displayCellValue.EndsWith(filterString);
                }
                else if (filterString.StartsWith("*") == false && filterString.EndsWith("*") == true)
                {
                    filterString = filterString.Substring(0, filterString.Length - 1);
                    e.Node.Visible = displayCellValue.StartsWith(filterString);
                }
                else
                {
                    // A single "*" would give Substring(1, -1), which throws, so it is mapped to
                    // an empty string. Contains("") is true, so every node is shown; "**" ends up
                    // the same way.
                    if (filterString != "*")
                    {
                        filterString = filterString.Substring(1, filterString.Length - 2);
                    }
                    else
                    {
                        filterString = String.Empty;
                    }

                    e.Node.Visible = displayCellValue.Contains(filterString);
                }

                // Handled stops the tree from applying its own filter on top of this result.
                e.Handled = true;
            }
        }

        private void toadTreeList1_AfterCheckNode(object sender, NodeEventArgs e)
        {
            this.toadTreeList1.BeginUpdate();
            // Checking "All" checks every node and unchecking it unchecks every node. Unchecking
            // any single value clears "All", but checking the last remaining value does not set it
            // again.
            if (e.Node == allNode)
            {
                if (e.Node.Checked)
                    this.toadTreeList1.CheckAll();
                else
                    this.toadTreeList1.UncheckAll();
            }
            else if (!e.Node.Checked)
                allNode.Checked = false;
            this.toadTreeList1.EndUpdate();
        }

        private void toadTreeList1_NodeCellStyle(object sender, GetCustomNodeCellStyleEventArgs e)
        {
            // In exclude mode the checked values are drawn struck through, so they read as
            // removed. In every other case the default font is used.
            if (this.IncludeExclude == "Exclude selected")
                if (e.Node.Checked)
                {
                    e.Appearance.Font = new Font(DevExpress.Utils.AppearanceObject.DefaultFont,
                        FontStyle.Strikeout);
                    e.Appearance.Options.UseFont = true;
                }
                else
                {
                    e.Appearance.Font = DevExpress.Utils.AppearanceObject.DefaultFont;
                }
            else e.Appearance.Font = DevExpress.Utils.AppearanceObject.DefaultFont;
        }


        private void searchLookUpEdit1_TextChanged(object sender, EventArgs e)
        {
            // Turning filtering off and back on makes the tree evaluate its filter again, so
            // FilterNode runs with the new search text.
            this.toadTreeList1.OptionsBehavior.EnableFiltering = false;
            this.toadTreeList1.OptionsBehavior.EnableFiltering = true;
        }

        public ToadTreeList TreeList
        {
            get { return toadTreeList1; }
        }
        public bool Include
        {
            // True only when the combo box text is exactly "Include selected".
            get { return comboBoxEdit1.Text == "Include selected"; }
            set { comboBoxEdit1.EditValue = value ? "Include selected" : "Exclude selected"; }
        }
        public string IncludeExclude
        {
            get { return comboBoxEdit1.Text; }
        }
        public event EventHandler QuickFilterChanged
        {
            // Subscribers are attached to the combo box itself, so the sender they receive is the
            // combo box, not this control.
            add { this.comboBoxEdit1.EditValueChanged += value; }
            remove { this.comboBoxEdit1.EditValueChanged -= value; }
        }
        public event EventHandler FilterClosed;
        private void OnFilterClosed(EventArgs e)
        {
            if (this.FilterClosed != null)
                FilterClosed(this, e);
        }

        void closeButton_Click(object sender, EventArgs e)
        {
            OnFilterClosed(e);
        }
        /// <summary>
        /// The getter returns the string form of each checked value node in tree order and leaves
        /// out "All".
        /// </summary>
        public List<string> CheckedValues
        {
            get
            {
                List<string> checkedValues = new List<string>();
                foreach (TreeListNode node in this.toadTreeList1.Nodes)
                {
                    // Skip the All node
                    if (node == allNode) continue;

                    // Add checked value nodes
                    if (node.Checked)
                        checkedValues.Add(Convert.ToString(node[0]));
                }

                return checkedValues;
            }
            set
            {
                this.toadTreeList1.BeginUpdate();

                // Every node, "All" included, is cleared first, so only the given values end up
                // checked.
                this.toadTreeList1.UncheckAll();

                foreach (string val in value)
                {
                    foreach (TreeListNode node in this.toadTreeList1.Nodes)
                    {
                        // Skip the All node
                        if (node == allNode) continue;

                        // Only the first node whose text matches is checked for each string.
                        if (val.Equals(node[0].ToString()))
                        {
                            node.Checked = true;
                            break;
                        }
                    }
                }
                // "All" is set by comparing the number of strings supplied with the number of
                // value nodes, not by counting matches. For example, three strings against three
                // value nodes checks "All" even if one of them matched nothing.
                allNode.Checked = value.Count == this.toadTreeList1.Nodes.Count - 1;
                this.toadTreeList1.EndUpdate();
                // The refresh redraws the rows so the strike-out styling follows the new checks.
                toadTreeList1.Refresh();
            }
        }

        public bool AllSelected
        {
            get
            {
                // Reflects only the "All" node's own check state, which the AfterCheckNode rules
                // and the CheckedValues setter maintain.
                return allNode.Checked;
            }
        }
        private void comboBoxEdit1_EditValueChanged(object sender, EventArgs e)
        {
            // The refresh makes NodeCellStyle run again, so switching between include and exclude
            // updates the strike-out at once.
            this.toadTreeList1.Refresh();
        }

        /// <summary>
        /// Sets each value node's check state from whether its string form is in the list. The
        /// "All" node is left unchanged.
        /// </summary>
        public void SetFilter(IList<string> checkValue)
        {
            foreach (TreeListNode node in this.toadTreeList1.Nodes)
            {
                // Skip the All node
                if (node == allNode) continue;

                var nodeName = Convert.ToString(node[0]);
                var isChecked = checkValue.Any(c => c.Equals(nodeName));
                node.Checked = isChecked;
            }
        }

        private ComboBoxEdit comboBoxEdit1;

        private DevExpress.XtraTreeList.Columns.TreeListColumn valuesColumn;

        private Quest.Toad.TreeList.ToadTreeList toadTreeList1;

        private DevExpress.XtraTreeList.Columns.TreeListColumn treeListColumn1;

        private TextEdit textEdit1;
        private SimpleButton closeButton;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
