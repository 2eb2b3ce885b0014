/*
 * A two-list picker for column names. The left list shows the source columns that have not been
 * chosen, and the right list holds the chosen ones in a user-set order. Each ActivateControl
 * overload turns its input (a table's columns, comma-separated strings or ArrayLists) into
 * _sourceColumnList plus starting right-list items, then calls RefreshData to rebuild the left
 * list against the right one. Buttons, double-clicks and drag-and-drop move names between the
 * lists, and up and down reorder the right list. setButtonsEnable runs after each change so the
 * buttons match the current counts and selections, and ColumnListSelected reads the result back.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Quest.Toad.Oracle.Doe.Table.Common.Editors {
    public sealed class ColumnEnrolmentControl : Quest.Toad.Controls.BaseUserControl {
        /// <summary>
        /// Full set of column names the user can pick from; null means the control has not been
        /// given a source and is disabled.
        /// </summary>
        private ArrayList _sourceColumnList = null;
        private IContainer components;
        private Panel panel1;
        private Panel panel2;
        private Label label1;
        private Label label2;
        private DevExpress.XtraEditors.SimpleButton btnLeft;
        private DevExpress.XtraEditors.SimpleButton btnRightAll;
        private DevExpress.XtraEditors.SimpleButton btnLeftAll;
        private DevExpress.XtraEditors.SimpleButton btnRight;
        private DevExpress.XtraEditors.SimpleButton btnUp;
        private DevExpress.XtraEditors.SimpleButton btnDown;
        private Quest.Toad.Controls.GlobalImageListManager globalImageListManager;
        private Panel panel4;
        private Panel panel3;
        private DevExpress.XtraEditors.ListBoxControl listBox1;
        private DevExpress.XtraEditors.ListBoxControl listBox2;
        /// <summary>
        /// List box a drag started from: set when a drag begins, cleared on mouse-down and after a
        /// drop, and used by DragOver to refuse drops back onto the same list.
        /// </summary>
        private DevExpress.XtraEditors.ListBoxControl sourceListBox;
        /// <summary>
        /// Mouse-down position that arms a drag; Point.Empty means no drag is pending.
        /// </summary>
        private Point hitPoint;

        public ColumnEnrolmentControl() {
            this.InitializeComponent();
            // panel1 holds the left list and its buttons, so giving it half the width splits the
            // control evenly; the SizeChanged handler repeats this on every resize.
            this.panel1.Width = this.Width / 2;
        }

        /// <summary>
        /// Collects the ColumnName of each entry in TableColumnsList, in order, and delegates to
        /// the ArrayList overload; each entry must be an AttrColumn or the cast throws.
        /// </summary>
        public void ActivateControl(TableAttributes tableAttrs, ArrayList destination) {
            ArrayList columnsName = new ArrayList();
            for (int i = 0; i < tableAttrs.TableColumnsList.Count; i++) {
                Columns.AttrColumn column = (Columns.AttrColumn)tableAttrs.TableColumnsList[i];
                columnsName.Add(column.ColumnName);
            }
            this.ActivateControl(columnsName, destination);
        }

        /// <summary>
        /// A null source disables the whole control. Destination names are trimmed, blanks are
        /// skipped, and the rest are appended to whatever listBox2 already holds, since it is not
        /// cleared here; RefreshData then drops any that are not in the source.
        /// </summary>
        public void ActivateControl(ArrayList sourceColumnList, ArrayList destination) {
            this._sourceColumnList = sourceColumnList;

            if (this._sourceColumnList != null) {
                this.Enabled = true;
            } else {
                this.Enabled = false;
            }

            if (destination != null) {
                for (int i = 0; i < destination.Count; i++) {
                    string itemName = destination[i].ToString().Trim();
                    if (!string.IsNullOrEmpty(itemName)) {
                        this.listBox2.Items.Add(itemName);
                    }
                }
            }
            this.RefreshData();
        }

        /// <summary>
        /// Both strings are split on commas, trimmed and stripped of empty pieces, so "A, B,,C "
        /// gives [A, B, C]. A null or empty string yields an empty list, not null, so the control
        /// stays enabled with nothing to pick.
        /// </summary>
        public void ActivateControl(string sourceColumnList, string destinationColumnList) {
            ArrayList sourceColumns = new ArrayList();
            ArrayList destinationColumns = new ArrayList();

            if (sourceColumnList != null && sourceColumnList.Length > 0) {
                string[] columnsArray = sourceColumnList.Split(',');
                foreach (string item in columnsArray) {
                    string value = item.ToString().Trim();
                    if (value.Length > 0) {
                        sourceColumns.Add(value);
                    }
                }
            }

            if (destinationColumnList != null && destinationColumnList.Length > 0) {
                string[] columnsArray = destinationColumnList.Split(',');
                foreach (string item in columnsArray) {
                    string value = item.ToString().Trim();
                    if (value.Length > 0) {
                        destinationColumns.Add(value);
                    }
                }
            }
            this.ActivateControl(sourceColumns, destinationColumns);
        }

        /// <summary>
        /// Rebuilds the left list as the source minus the names already on the right, removes
        /// right-side names that are no longer in the source, and then restores both selections by
        /// text, because the rebuild can shift indexes.
        /// </summary>
        public void RefreshData() {
            string selectedLeftItemName = "";
            string selectedRightItemName = "";

            if (this._sourceColumnList == null) {
                this.setButtonsEnable();
                return;
            }

            if (this.listBox1.SelectedIndex >= 0) {
                selectedLeftItemName = this.listBox1.Items[this.listBox1.SelectedIndex].ToString();
            }

            if (this.listBox2.SelectedIndex >= 0) {
                selectedRightItemName = this.listBox2.Items[this.listBox2.SelectedIndex].ToString();
            }

            this.listBox1.Items.Clear();
            for (int i = 0; i < this._sourceColumnList.Count; i++) {
                object o = this._sourceColumnList[i];

                string itemValue = o.ToString().Trim();
                if (!string.IsNullOrEmpty(itemValue)) {
                    // A name is offered on the left only when no exact match is already on the
                    // right, which keeps each name in one list.
                    if (this.listBox2.FindStringExact(itemValue) < 0) {
                        this.listBox1.Items.Add(itemValue);
                    }
                }
            }

            // Example: with source [A, B] and right list [B, X], X is removed here and the left
            // list ends as [A].
            for (int i = 0; i < this.listBox2.Items.Count; i++) {
                object o = this.listBox2.Items[i];

                string itemValue = o.ToString();
                // exist stays true only when no source entry matches, so true means the right-side
                // item must be removed; i-- after RemoveAt makes the next item, which slides into
                // slot i, get checked too.
                bool exist = true;
                for (int j = 0; j < this._sourceColumnList.Count; j++) {
                    if (this._sourceColumnList[j].ToString() == itemValue) {
                        exist = false;
                        break;
                    }
                }
                if (exist) {
                    this.listBox2.Items.RemoveAt(i);
                    i--;
                }
            }

            // An empty name means nothing was selected before the rebuild; a name that vanished is
            // simply left unselected.
            if (!string.IsNullOrEmpty(selectedLeftItemName)) {
                int index = this.listBox1.FindStringExact(selectedLeftItemName);
                if (index >= 0) {
                    this.listBox1.SelectedIndex = index;
                }
            }

            if (!string.IsNullOrEmpty(selectedRightItemName)) {
                int index = this.listBox2.FindStringExact(selectedRightItemName);
                if (index >= 0) {
                    this.listBox2.SelectedIndex = index;
                }
            }
            this.setButtonsEnable();
        }

        /// <summary>
        /// Builds a new ArrayList of the right list's items in display order, so changing the
        /// returned list does not change the control.
        /// </summary>
        public ArrayList ColumnListSelected {
            get {
                ArrayList result = new ArrayList();
                for (int i = 0; i < this.listBox2.Items.Count; i++) {
                    result.Add(this.listBox2.Items[i]);
                }
                return result;
            }
        }

        public string Title1 {
            get { return this.label1.Text; }
            set { this.label1.Text = value; }
        }

        public string Title2 {
            get { return this.label2.Text; }
            set { this.label2.Text = value; }
        }

        private void ColumnEnrolmentControl_SizeChanged(object sender, System.EventArgs e) {
            this.panel1.Width = this.Width / 2;
        }

        /// <summary>
        /// The "all" buttons need items in their list, while single move and reorder need a
        /// selection; up and down act only on the right list.
        /// </summary>
        private void setButtonsEnable() {
            this.btnRightAll.Enabled = this.listBox1.Items.Count > 0;
            this.btnLeftAll.Enabled = this.listBox2.Items.Count > 0;
            this.btnRight.Enabled = this.listBox1.SelectedIndex >= 0;
            this.btnLeft.Enabled = this.listBox2.SelectedIndex >= 0;
            this.btnUp.Enabled = this.listBox2.SelectedIndex >= 0;
            this.btnDown.Enabled = this.listBox2.SelectedIndex >= 0;
        }

        private void listBox1_SelectedIndexChanged(object sender, System.EventArgs e) {
            this.setButtonsEnable();
        }

        private void listBox2_SelectedIndexChanged(object sender, System.EventArgs e) {
            this.setButtonsEnable();
        }

        /// <summary>
        /// Also wired to listBox1's DoubleClick. Moves the selected name to the end of the right
        /// list and keeps the left selection at the same slot so repeated clicks walk down the
        /// list.
        /// </summary>
        private void BtnRight_Click(object sender, System.EventArgs e) {
            int index = this.listBox1.SelectedIndex;
            if (index >= 0) {
                string itemValue = this.listBox1.Items[index].ToString().Trim();
                this.listBox1.Items.RemoveAt(index);
                this.listBox2.Items.Add(itemValue);
                // Example: with three items and index 2 selected, removal leaves two items, so
                // index 1, the new last item, is selected.
                if (index < this.listBox1.Items.Count) {
                    this.listBox1.SelectedIndex = index;
                } else {
                    if (this.listBox1.Items.Count > 0) {
                        this.listBox1.SelectedIndex = this.listBox1.Items.Count - 1;
                    }
                }
                this.setButtonsEnable();
            }
        }

        /// <summary>
        /// Also wired to listBox2's DoubleClick. Rather than appending the removed name, it
        /// rebuilds the left list from the source so the name returns to its source position, then
        /// restores the left selection by name and the right selection by slot.
        /// </summary>
        private void btnLeft_Click(object sender, System.EventArgs e) {
            string selectedSourceItemName = "";
            int destinationItemIndex = this.listBox2.SelectedIndex;

            if (destinationItemIndex >= 0) {
                if (this.listBox1.SelectedIndex >= 0) {
                    selectedSourceItemName = this.listBox1.Items[this.listBox1.SelectedIndex].ToString();
                }

                this.listBox2.Items.RemoveAt(destinationItemIndex);
                this.listBox1.Items.Clear();
                for (int i = 0; i < this._sourceColumnList.Count; i++) {
                    string itemValue = this._sourceColumnList[i].ToString().Trim();
                    if (!string.IsNullOrEmpty(itemValue)) {
                        if (this.listBox2.FindStringExact(itemValue) < 0) {
                            this.listBox1.Items.Add(itemValue);
                        }
                    }
                }

                if (!string.IsNullOrEmpty(selectedSourceItemName)) {
                    int selected = this.listBox1.FindStringExact(selectedSourceItemName);
                    if (selected >= 0) {
                        this.listBox1.SelectedIndex = selected;
                    }
                }

                if (destinationItemIndex < this.listBox2.Items.Count) {
                    this.listBox2.SelectedIndex = destinationItemIndex;
                } else {
                    if (this.listBox2.Items.Count > 0) {
                        this.listBox2.SelectedIndex = this.listBox2.Items.Count - 1;
                    }
                }
                this.setButtonsEnable();
            }
        }

        /// <summary>
        /// Appends every left name to the end of the right list in left order, skipping blanks,
        /// then empties the left list.
        /// </summary>
        private void btnRightAll_Click(object sender, System.EventArgs e) {
            for (int i = 0; i < this.listBox1.Items.Count; i++) {
                object o = this.listBox1.Items[i];

                string itemValue = o.ToString().Trim();
                if (!string.IsNullOrEmpty(itemValue)) {
                    this.listBox2.Items.Add(itemValue);
                }
            }
            this.listBox1.Items.Clear();
            this.setButtonsEnable();
        }

        /// <summary>
        /// Resets to the initial state: the right list is emptied and the left list is refilled
        /// with the whole source in source order.
        /// </summary>
        private void btnLeftAll_Click(object sender, System.EventArgs e) {
            this.listBox1.Items.Clear();
            this.listBox2.Items.Clear();
            if (this._sourceColumnList != null) {
                for (int i = 0; i < this._sourceColumnList.Count; i++) {
                    object o = this._sourceColumnList[i];
                    string itemValue = o.ToString().Trim();
                    if (!string.IsNullOrEmpty(itemValue)) {
                        this.listBox1.Items.Add(itemValue);
                    }
                }
            }
            this.setButtonsEnable();
        }

        /// <summary>
        /// index &gt; 0 keeps the top item, and an empty selection, from moving. The item is
        /// removed and reinserted one slot higher, and the selection follows it.
        /// </summary>
        private void btnUp_Click(object sender, System.EventArgs e) {
            int index = this.listBox2.SelectedIndex;
            if (index > 0) {
                string itemValue = this.listBox2.Items[index].ToString();
                this.listBox2.Items.RemoveAt(index);
                this.listBox2.Items.Insert(index - 1, itemValue);
                index--;
                if (index < this.listBox2.Items.Count) {
                    this.listBox2.SelectedIndex = index;
                } else {
                    if (this.listBox2.Items.Count > 0) {
                        this.listBox2.SelectedIndex = this.listBox2.Items.Count - 1;
                    }
                }
                this.setButtonsEnable();
            }
        }

        /// <summary>
        /// Moves the selected item one slot lower by removing it and reinserting it at index + 1,
        /// and the selection follows it; the last item does not move.
        /// </summary>
        private void btnDown_Click(object sender, System.EventArgs e) {
            int index = this.listBox2.SelectedIndex;
            if (index < this.listBox2.Items.Count - 1) {
                string itemValue = this.listBox2.Items[index].ToString();
                this.listBox2.Items.RemoveAt(index);
                this.listBox2.Items.Insert(index + 1, itemValue);
                index++;
                if (index < this.listBox2.Items.Count) {
                    this.listBox2.SelectedIndex = index;
                } else {
                    if (this.listBox2.Items.Count > 0) {
                        this.listBox2.SelectedIndex = this.listBox2.Items.Count - 1;
                    }
                }
                this.setButtonsEnable();
            }
        }

        /// <summary>
        /// Only the left button arms a drag. Any stale drag source is cleared here.
        /// </summary>
        private void listBox_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e) {
            if (e.Button == System.Windows.Forms.MouseButtons.Left) {
                this.sourceListBox = null;
                this.hitPoint = new System.Drawing.Point(e.X, e.Y);
            }
        }

        /// <summary>
        /// A drag starts once the pointer moves more than 5 pixels on either axis from the press
        /// point with an item selected. hitPoint is cleared first so one press starts one drag, and
        /// DoDragDrop does not return until the drag ends.
        /// </summary>
        private void listBox_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e) {
            DevExpress.XtraEditors.ListBoxControl source = sender as DevExpress.XtraEditors.ListBoxControl;
            if (!this.hitPoint.IsEmpty && source != null && source.SelectedIndex >= 0) {
                Point dropPoint = new Point(e.X, e.Y);
                if (Math.Abs(dropPoint.X - this.hitPoint.X) > 5 || Math.Abs(dropPoint.Y - this.hitPoint.Y) > 5) {
                    this.sourceListBox = source;
                    this.hitPoint = Point.Empty;
                    source.DoDragDrop(source.SelectedItem, System.Windows.Forms.DragDropEffects.Move);
                }
            }
        }

        /// <summary>
        /// Accepts a move only over the other list box, so dropping onto the list the drag came
        /// from shows no effect and does nothing.
        /// </summary>
        private void listBox_DragOver(object sender, DragEventArgs e) {
            if (sender != this.sourceListBox && (e.AllowedEffect & System.Windows.Forms.DragDropEffects.Move) == System.Windows.Forms.DragDropEffects.Move) {
                e.Effect = System.Windows.Forms.DragDropEffects.Move;
            } else {
                e.Effect = System.Windows.Forms.DragDropEffects.None;
            }
        }

        /// <summary>
        /// Appends the drag source's selected item to the end of the target and removes it from the
        /// source; the item is taken from sourceListBox, not from the drag data in e.
        /// </summary>
        private void listBox_DragDrop(object sender, DragEventArgs e) {
            DevExpress.XtraEditors.ListBoxControl destination = sender as DevExpress.XtraEditors.ListBoxControl;
            if (destination != null) {
                destination.Items.Add(this.sourceListBox.SelectedItem);
                this.sourceListBox.Items.Remove(this.sourceListBox.SelectedItem);
                this.sourceListBox = null;
            }
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer

        /// <summary>
        /// Both list boxes share the mouse and drag handlers, and double-clicks reuse the
        /// single-move button handlers: left to right on listBox1, right to left on listBox2.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ColumnEnrolmentControl));
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel4 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.btnLeft = new DevExpress.XtraEditors.SimpleButton();
            this.btnRightAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnLeftAll = new DevExpress.XtraEditors.SimpleButton();
            this.btnRight = new DevExpress.XtraEditors.SimpleButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnUp = new DevExpress.XtraEditors.SimpleButton();
            this.btnDown = new DevExpress.XtraEditors.SimpleButton();
            this.globalImageListManager = new Quest.Toad.Controls.GlobalImageListManager(this.components);
            this.listBox1 = new DevExpress.XtraEditors.ListBoxControl();
            this.listBox2 = new DevExpress.XtraEditors.ListBoxControl();
            this.panel1.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.listBox1);
            this.panel1.Controls.Add(this.panel4);
            this.panel1.Controls.Add(this.btnLeft);
            this.panel1.Controls.Add(this.btnRightAll);
            this.panel1.Controls.Add(this.btnLeftAll);
            this.panel1.Controls.Add(this.btnRight);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            // 
            // panel4
            // 
            resources.ApplyResources(this.panel4, "panel4");
            this.panel4.Controls.Add(this.label1);
            this.helpTopicProvider.SetHelpFile(this.panel4, "");
            this.helpTopicProvider.SetHelpTopic(this.panel4, "");
            this.panel4.Name = "panel4";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            this.label1.Name = "label1";
            // 
            // btnLeft
            // 
            resources.ApplyResources(this.btnLeft, "btnLeft");
            this.globalImageListManager.SetGlobalImageList(this.btnLeft, ((System.Collections.Specialized.StringCollection)(resources.GetObject("btnLeft.GlobalImageList"))));
            this.helpTopicProvider.SetHelpFile(this.btnLeft, "");
            this.helpTopicProvider.SetHelpTopic(this.btnLeft, "");
            this.btnLeft.ImageIndex = 23;
            this.btnLeft.Name = "btnLeft";
            this.btnLeft.Click += new System.EventHandler(this.btnLeft_Click);
            // 
            // btnRightAll
            // 
            resources.ApplyResources(this.btnRightAll, "btnRightAll");
            this.globalImageListManager.SetGlobalImageList(this.btnRightAll, ((System.Collections.Specialized.StringCollection)(resources.GetObject("btnRightAll.GlobalImageList"))));
            this.helpTopicProvider.SetHelpFile(this.btnRightAll, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRightAll, "");
            this.btnRightAll.ImageIndex = 53;
            this.btnRightAll.Name = "btnRightAll";
            this.btnRightAll.Click += new System.EventHandler(this.btnRightAll_Click);
            // 
            // btnLeftAll
            // 
            resources.ApplyResources(this.btnLeftAll, "btnLeftAll");
            this.globalImageListManager.SetGlobalImageList(this.btnLeftAll, ((System.Collections.Specialized.StringCollection)(resources.GetObject("btnLeftAll.GlobalImageList"))));
            this.helpTopicProvider.SetHelpFile(this.btnLeftAll, "");
            this.helpTopicProvider.SetHelpTopic(this.btnLeftAll, "");
            this.btnLeftAll.ImageIndex = 54;
            this.btnLeftAll.Name = "btnLeftAll";
            this.btnLeftAll.Click += new System.EventHandler(this.btnLeftAll_Click);
            // 
            // btnRight
            // 
            resources.ApplyResources(this.btnRight, "btnRight");
            this.globalImageListManager.SetGlobalImageList(this.btnRight, ((System.Collections.Specialized.StringCollection)(resources.GetObject("btnRight.GlobalImageList"))));
            this.helpTopicProvider.SetHelpFile(this.btnRight, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRight, "");
            this.btnRight.ImageIndex = 24;
            this.btnRight.Name = "btnRight";
            this.btnRight.Click += new System.EventHandler(this.BtnRight_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.listBox2);
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.btnUp);
            this.panel2.Controls.Add(this.btnDown);
            resources.ApplyResources(this.panel2, "panel2");
            this.helpTopicProvider.SetHelpFile(this.panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.panel2, "");
            this.panel2.Name = "panel2";
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            this.panel3.Controls.Add(this.label2);
            this.helpTopicProvider.SetHelpFile(this.panel3, "");
            this.helpTopicProvider.SetHelpTopic(this.panel3, "");
            this.panel3.Name = "panel3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.helpTopicProvider.SetHelpFile(this.label2, "");
            this.helpTopicProvider.SetHelpTopic(this.label2, "");
            this.label2.Name = "label2";
            // 
            // btnUp
            // 
            resources.ApplyResources(this.btnUp, "btnUp");
            this.globalImageListManager.SetGlobalImageList(this.btnUp, ((System.Collections.Specialized.StringCollection)(resources.GetObject("btnUp.GlobalImageList"))));
            this.helpTopicProvider.SetHelpFile(this.btnUp, "");
            this.helpTopicProvider.SetHelpTopic(this.btnUp, "");
            this.btnUp.ImageIndex = 25;
            this.btnUp.Name = "btnUp";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            resources.ApplyResources(this.btnDown, "btnDown");
            this.globalImageListManager.SetGlobalImageList(this.btnDown, ((System.Collections.Specialized.StringCollection)(resources.GetObject("btnDown.GlobalImageList"))));
            this.helpTopicProvider.SetHelpFile(this.btnDown, "");
            this.helpTopicProvider.SetHelpTopic(this.btnDown, "");
            this.btnDown.ImageIndex = 26;
            this.btnDown.Name = "btnDown";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // listBox1
            // 
            this.listBox1.AllowDrop = true;
            resources.ApplyResources(this.listBox1, "listBox1");
            this.helpTopicProvider.SetHelpFile(this.listBox1, "");
            this.helpTopicProvider.SetHelpTopic(this.listBox1, "");
            this.listBox1.Name = "listBox1";
            this.listBox1.SelectedIndexChanged += new System.EventHandler(this.listBox1_SelectedIndexChanged);
            this.listBox1.DoubleClick += new System.EventHandler(this.BtnRight_Click);
            this.listBox1.DragOver += new System.Windows.Forms.DragEventHandler(this.listBox_DragOver);
            this.listBox1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBox_MouseDown);
            this.listBox1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listBox_MouseMove);
            this.listBox1.DragDrop += new System.Windows.Forms.DragEventHandler(this.listBox_DragDrop);
            // 
            // listBox2
            // 
            this.listBox2.AllowDrop = true;
            resources.ApplyResources(this.listBox2, "listBox2");
            this.helpTopicProvider.SetHelpFile(this.listBox2, "");
            this.helpTopicProvider.SetHelpTopic(this.listBox2, "");
            this.listBox2.Name = "listBox2";
            this.listBox2.SelectedIndexChanged += new System.EventHandler(this.listBox2_SelectedIndexChanged);
            this.listBox2.DoubleClick += new System.EventHandler(this.btnLeft_Click);
            this.listBox2.DragOver += new System.Windows.Forms.DragEventHandler(this.listBox_DragOver);
            this.listBox2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listBox_MouseDown);
            this.listBox2.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listBox_MouseMove);
            this.listBox2.DragDrop += new System.Windows.Forms.DragEventHandler(this.listBox_DragDrop);
            // 
            // ColumnEnrolmentControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "ColumnEnrolmentControl";
            this.SizeChanged += new System.EventHandler(this.ColumnEnrolmentControl_SizeChanged);
            this.panel1.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.listBox2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
