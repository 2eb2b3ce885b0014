/*
 * Shows the partitions of a parent object and their subpartitions in two linked list boxes, with a
 * property grid for the overall partitioning settings and buttons that open dialogs to add, edit,
 * drop, merge, split or exchange entries. ActivateControl must run first: it stores the parent
 * attributes every handler reads, fills the partition list and selects the first entry. A change
 * of partition selection flows through refreshData, which reloads the subpartition list, updates
 * the heading label and recomputes which buttons are enabled. Most dialogs leave their result on
 * the selected record, and refreshListBox then refills the boxes so they show the records' current
 * state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Quest.Toad.Controls;
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Oracle.Doe.Partitions.Alter;
using Quest.Toad.Oracle.Doe.Partitions.Enums;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Partitions.Alter
{
    /// <summary>
    /// User control for altering a partitioned object; the two list boxes hold the model record
    /// objects themselves, so every handler casts SelectedItem back to AttrPartitionRecord or
    /// AttrPartitionSubPartRecord.
    /// </summary>
    public sealed class AlterPartitionsControl : BaseUserControl
    {
        /// <summary>
        /// Set only by ActivateControl and null until then, so SelectRecord, adding a partition and
        /// the grid setup all require ActivateControl to have been called first.
        /// </summary>
        private AttrPartitionParentObject _parentAttributes;

        private System.ComponentModel.IContainer components = null;
        private Panel panel1;
        private Panel panel2;
        private Splitter splitter1;
        /// <summary>
        /// Property grid that shows the AttrMainPartitionInfo built in ActivateControl.
        /// </summary>
        private LivePropertyGrid Lpg;
        private Panel panel4;
        private Panel panel3;
        private Label label2;
        private Label label1;
        /// <summary>
        /// Heading above the subpartition list, showing the selected partition's text followed by a
        /// colon, or empty when nothing is selected.
        /// </summary>
        private Label labelCurPartitionName;
        private DevExpress.XtraEditors.SimpleButton buttonSplitPartition;
        private DevExpress.XtraEditors.SimpleButton buttonMergePartition;
        private DevExpress.XtraEditors.SimpleButton buttonExchangePartition;
        private DevExpress.XtraEditors.SimpleButton buttonDropPartition;
        private DevExpress.XtraEditors.SimpleButton buttonEditPartition;
        private DevExpress.XtraEditors.SimpleButton buttonAddPartition;
        private DevExpress.XtraEditors.SimpleButton buttonSplitSubPartition;
        private DevExpress.XtraEditors.SimpleButton buttonMergeSubpartition;
        private DevExpress.XtraEditors.SimpleButton buttonExchangeSubpartition;
        private DevExpress.XtraEditors.SimpleButton buttonDropSubPartition;
        private DevExpress.XtraEditors.SimpleButton buttonEditSubPartition;
        private DevExpress.XtraEditors.SimpleButton buttonAddSubPartition;
        /// <summary>
        /// Items are AttrPartitionRecord objects in the same order as PartitionsList when first
        /// filled; add and drop keep both collections in step.
        /// </summary>
        private DevExpress.XtraEditors.ListBoxControl listBoxPartitions;
        /// <summary>
        /// Items are the AttrPartitionSubPartRecord objects of the partition currently selected in
        /// listBoxPartitions; rebuilt by SubpartitionListBoxReload.
        /// </summary>
        private DevExpress.XtraEditors.ListBoxControl listBoxSubPartitions;

        /// <summary>
        /// Exposes the partition list box so callers outside the control can read or watch its
        /// selection.
        /// </summary>
        public DevExpress.XtraEditors.ListBoxControl PartitionsListBox
        {
            get
            {
                return listBoxPartitions;
            }
        }

        public AlterPartitionsControl()
        {
            InitializeComponent();
            // Splits panel2 evenly so the partition panel takes half and the subpartition panel
            // the rest; repeated on activation and on resize because panel2's width can change
            // after construction.
            panel3.Width = panel2.Width / 2;
        }

        /// <summary>
        /// Selects by position in the model's PartitionsList, not the list box; an out-of-range
        /// index is ignored, e.g. with 3 partitions index 3 or -1 does nothing. The new selection
        /// reaches refreshData through the SelectedIndexChanged handler.
        /// </summary>
        public void SelectRecord(int index)
        {
            AttrPartition ap = _parentAttributes.AttrPartition;
            if(index >= 0 && index < ap.PartitionsList.Count)
            {
                listBoxPartitions.SelectedItem = ap.PartitionsList[index];
            }
        }
        /// <summary>
        /// Binds the control to a parent object: fills the partition list, builds the grid object
        /// from the partition and subpartition settings, selects the first partition and refreshes
        /// the dependent views. Items are added to the existing list box contents.
        /// </summary>
        public void ActivateControl(AttrPartitionParentObject parentAttrs)
        {
            _parentAttributes = parentAttrs;
            panel3.Width = panel2.Width / 2;

            bool isPartitions = false;
            // A null or empty partition list leaves isPartitions false, skips the fill loop, and
            // the grid is still built with that flag.
            if (_parentAttributes.AttrPartition.PartitionsList != null
                && _parentAttributes.AttrPartition.PartitionsList.Count > 0)
            {
                isPartitions = true;
            }
            else
            {
                isPartitions = false;
            }

            bool isSubpartition = false;

            if (isPartitions){
                // One partition with a non-empty subpartition list is enough to mark the whole
                // object as subpartitioned for the grid.
                for (int i = 0; i < _parentAttributes.AttrPartition.PartitionsList.Count; i++)
                {
                    // PartitionsList is an untyped ArrayList, so an element that is not an
                    // AttrPartitionRecord throws InvalidCastException here.
                    AttrPartitionRecord temp = (AttrPartitionRecord)_parentAttributes.AttrPartition.PartitionsList[i];

                    listBoxPartitions.Items.Add(temp);

                    if(temp.PartitionSubPart.SubPartitionsList != null
                       && temp.PartitionSubPart.SubPartitionsList.Count > 0 )
                    {
                        isSubpartition = true;
                    }
                }
            }

            AttrMainPartitionInfo mainAttrPartInfo = new AttrMainPartitionInfo(_parentAttributes,
                isPartitions, _parentAttributes.AttrPartition.PartitionsType,
                _parentAttributes.AttrPartition.PartitionColumns,
                isSubpartition,
                _parentAttributes.AttrPartition.SubPartitionsType,
                _parentAttributes.AttrPartition.SubpartitionColumns);

            Lpg.SelectedObject = mainAttrPartInfo;

            // Selects the first partition only when nothing is selected yet, so a selection set
            // earlier, for example through SelectRecord, is kept.
            if(listBoxPartitions.Items != null
               && listBoxPartitions.Items.Count > 0
               && listBoxPartitions.SelectedItem == null)
            {
                listBoxPartitions.SelectedIndex = 0;
            }

            // Called explicitly because the selection may not change at all, e.g. for an empty
            // list, in which case no SelectedIndexChanged event refreshes the view.
            refreshData();
        }

        /// <summary>
        /// Clears first, so with no partitions or no selection the subpartition list ends up empty;
        /// otherwise adds the selected partition's subpartitions in list order.
        /// </summary>
        private void SubpartitionListBoxReload()
        {
            listBoxSubPartitions.Items.Clear();

            if (listBoxPartitions.Items != null
                && listBoxPartitions.Items.Count > 0
                && listBoxPartitions.SelectedItem != null)
            {
                AttrPartitionRecord partition = (AttrPartitionRecord)listBoxPartitions.SelectedItem;

                if (partition.PartitionSubPart.SubPartitionsList != null 
                    && partition.PartitionSubPart.SubPartitionsList.Count > 0)
                {
                    for (int i = 0; i < partition.PartitionSubPart.SubPartitionsList.Count; i++)
                    {
                        listBoxSubPartitions.Items.Add(partition.PartitionSubPart.SubPartitionsList[i]);
                    }
                }
            }                
        }

        /// <summary>
        /// Keeps the partition panel at half of panel2 on every resize, e.g. panel2 at 600 pixels
        /// gives panel3 300.
        /// </summary>
        private void AlterPartitionsControl_SizeChanged(object sender, EventArgs e)
        {
            panel3.Width = panel2.Width / 2;
        }

        /// <summary>
        /// Order matters: the subpartition list is reloaded before setEnableButtons so the
        /// subpartition buttons are judged against the new list.
        /// </summary>
        private void refreshData()
        {
            SubpartitionListBoxReload();

            if (listBoxPartitions.SelectedItem != null)
            {
                // A partition whose text is "P1" shows as "P1:".
                labelCurPartitionName.Text = listBoxPartitions.SelectedItem.ToString() + ":";
            }
            else
            {
                labelCurPartitionName.Text = "";
            }
            setEnableButtons();
        }

        #region EventHandlers
        // Partition Level
        private void buttonEditPartition_Click(object sender, EventArgs e)
        {
            // Hash partitions are edited in a generic property dialog around
            // AttrEditHashPartition; every other type uses PartitionAddEditForm. The dialog result
            // is not checked and the list is not refreshed.
            if (listBoxPartitions.SelectedItem != null)
            {
                AttrPartitionRecord attrPartitionRecord = (AttrPartitionRecord) listBoxPartitions.SelectedItem;
                if (_parentAttributes.AttrPartition.PartitionsType == EnumPartitionType.Hash)
                {
                    AttrEditHashPartition editHash = new AttrEditHashPartition(
                        (AttrPartitionParentObject)_parentAttributes,
                        attrPartitionRecord);
                    LpgForm partition = new LpgForm(editHash, Global.GetString("Edit Hash Partition"));
                    partition.ShowDialog();
                }
                else
                {
                    PartitionAddEditForm editPartitionForm = new PartitionAddEditForm();
                    editPartitionForm.ShowForm(attrPartitionRecord);
                }
            }
            setEnableButtons();
        }

        private void buttonExchangePartition_Click(object sender, EventArgs e)
        {
            if (listBoxPartitions.SelectedItem != null)
            {
                AttrPartitionRecord attrPartitionRecord = (AttrPartitionRecord) listBoxPartitions.SelectedItem;

                // The exchange form works on the record directly; only button states are
                // recomputed afterwards.
                PartitionExchangeForm exchangeForm = new PartitionExchangeForm();

                exchangeForm.ShowForm(attrPartitionRecord);
            }
            setEnableButtons();
        }

        private void buttonMergePartition_Click(object sender, EventArgs e)
        {
            if (listBoxPartitions.SelectedItem != null)
            {
                AttrPartitionRecord attrPartitionRecord = (AttrPartitionRecord)listBoxPartitions.SelectedItem;

                PartitionMergeSplitForm msForm = new PartitionMergeSplitForm();
                // The same form serves both operations: true here for merge, false in the split
                // handler. The list is refreshed whatever the dialog outcome.
                msForm.ShowForm(true, attrPartitionRecord);
                refreshListBox(listBoxPartitions);
            }
            setEnableButtons();
        }

        private void buttonSplitPartition_Click(object sender, EventArgs e)
        {
            if (listBoxPartitions.SelectedItem != null)
            {
                AttrPartitionRecord attrPartitionRecord = (AttrPartitionRecord)listBoxPartitions.SelectedItem;

                PartitionMergeSplitForm msForm = new PartitionMergeSplitForm();
                msForm.ShowForm(false, attrPartitionRecord);
                refreshListBox(listBoxPartitions);
            }
            setEnableButtons();
        }

        // SubPartitions

        private void buttonExchange_Click(object sender, EventArgs e)
        {
            // Exchanges the selected subpartition; the descriptor is kept on the record only when
            // the dialog returns OK, and both lists are refreshed either way.
            if (listBoxSubPartitions.SelectedItem != null)
            {
                AttrPartitionSubPartRecord attrPartitionSubPartRecord =
                    (AttrPartitionSubPartRecord) listBoxSubPartitions.SelectedItem;

                AttrSubPartitionExchange attrExchange = new AttrSubPartitionExchange(
                    attrPartitionSubPartRecord.PartitionRecord, attrPartitionSubPartRecord);
                LpgForm exchange = new LpgForm(attrExchange, Global.GetString("Exchange subpartition"));
                exchange.ShowDialog();
                if (exchange.DialogResult == DialogResult.OK)
                {
                    attrPartitionSubPartRecord.AttrExchange = attrExchange;
                }
                refreshListBox(listBoxPartitions);
                refreshListBox(listBoxSubPartitions);
            }
            setEnableButtons();
        }

        private void buttonMerge_Click(object sender, EventArgs e)
        {
            if (listBoxSubPartitions.SelectedItem != null)
            {
                AttrPartitionSubPartRecord attrPartitionSubPartRecord =
                    (AttrPartitionSubPartRecord) listBoxSubPartitions.SelectedItem;

                // The EnumMergeSplitDrop value picks the operation; merge, split and drop of
                // subpartitions share the same descriptor class and the same OK-only storing of
                // the result.
                AttrSubPartitionMergeSplitDrop attrMerge =
                    new AttrSubPartitionMergeSplitDrop(attrPartitionSubPartRecord.PartitionRecord,
                    attrPartitionSubPartRecord, EnumMergeSplitDrop.Merge);

                LpgForm merge = new LpgForm(attrMerge, Global.GetString("Merge subpartition"));

                merge.ShowDialog();

                if (merge.DialogResult == DialogResult.OK)
                {
                    attrPartitionSubPartRecord.AttrMergeSplitDrop = attrMerge;
                }
                refreshListBox(listBoxPartitions);
                refreshListBox(listBoxSubPartitions);
            }
            setEnableButtons();
        }

        private void buttonSplit_Click(object sender, EventArgs e)
        {
            if (listBoxSubPartitions.SelectedItem != null)
            {
                AttrPartitionSubPartRecord attrPartitionSubPartRecord =
                    (AttrPartitionSubPartRecord) listBoxSubPartitions.SelectedItem;

                AttrSubPartitionMergeSplitDrop attrMergeSplitDrop =
                    new AttrSubPartitionMergeSplitDrop(attrPartitionSubPartRecord.PartitionRecord,
                        attrPartitionSubPartRecord, EnumMergeSplitDrop.Split);

                LpgForm mergeSplitSubPartition = new LpgForm(attrMergeSplitDrop,
                    Global.GetString("Split subpartition"));

                mergeSplitSubPartition.ShowDialog();

                if (mergeSplitSubPartition.DialogResult == DialogResult.OK)
                {
                    attrPartitionSubPartRecord.AttrMergeSplitDrop = attrMergeSplitDrop;
                }
                refreshListBox(listBoxPartitions);
                refreshListBox(listBoxSubPartitions);
            }
            setEnableButtons();
        }

        /// <summary>
        /// Adds a partition: a new record is built, shown in a dialog, and added to both the model
        /// list and the list box only on OK, so cancelling discards it.
        /// </summary>
        private void buttonAddPartition_Click(object sender, EventArgs e)
        {
            if (_parentAttributes.AttrPartition.PartitionsType == EnumPartitionType.Hash)
            {
                AttrPartitionRecord attrPartitionRecord = new AttrPartitionRecord(_parentAttributes);
                AttrNewHashPartition attrNewHashPartition =
                    new AttrNewHashPartition(_parentAttributes, attrPartitionRecord);
                // The hash descriptor is attached before the dialog opens, so the record carries
                // it once it is added.
                attrPartitionRecord.NewHashPartition = attrNewHashPartition;

                LpgForm hashPartitionAdd = new LpgForm(attrNewHashPartition, Global.GetString("Add Hash Partition"));

                hashPartitionAdd.ShowDialog();
                if (hashPartitionAdd.DialogResult == DialogResult.OK)
                {
                    // The model list and the list box are both updated so positions used by
                    // SelectRecord keep matching the list box.
                    _parentAttributes.AttrPartition.PartitionsList.Add(attrPartitionRecord);
                    listBoxPartitions.Items.Add(attrPartitionRecord);
                }
            }
            else
            {
                AttrPartitionRecord partitionRecord = new AttrPartitionRecord(_parentAttributes);

                PartitionAddEditForm addForm = new PartitionAddEditForm();
                addForm.ShowForm(partitionRecord);

                if (addForm.DialogResult == DialogResult.OK)
                {
                    _parentAttributes.AttrPartition.PartitionsList.Add(partitionRecord);
                    listBoxPartitions.Items.Add(partitionRecord);
                }
            }
            // Refreshing keeps the previous selection, so a newly added partition is not selected
            // automatically.
            refreshListBox(listBoxPartitions);
            setEnableButtons();
        }

        private void buttonDropPartition_Click(object sender, EventArgs e)
        {
            if (listBoxPartitions.SelectedItem != null)
            {
                AttrPartitionRecord attrPartitionRecord = (AttrPartitionRecord)listBoxPartitions.SelectedItem;
                // A record flagged IsAdded is removed from both the model and the list box
                // outright; any other record stays listed and instead receives a drop descriptor
                // when its dialog returns OK.
                if(attrPartitionRecord.IsAdded)
                {
                    _parentAttributes.AttrPartition.PartitionsList.Remove(attrPartitionRecord);
                    listBoxPartitions.Items.Remove(attrPartitionRecord);
                }
                else
                {
                    AttrPartitionMergeSplitDrop attrPartitionMergeSplitDrop = new AttrPartitionMergeSplitDrop(
                        attrPartitionRecord.ParentAttributes, attrPartitionRecord, null, false, false, true);

                    LpgForm dropPartition = new LpgForm(attrPartitionMergeSplitDrop, Global.GetString("Drop Partition"));

                    dropPartition.ShowDialog();

                    if (dropPartition.DialogResult == DialogResult.OK)
                    {
                        attrPartitionRecord.AttrMergeSplit = attrPartitionMergeSplitDrop;
                    }
                }
                // Refreshed in both branches so a record marked for drop shows its new state and
                // setEnableButtons sees it.
                refreshListBox(listBoxPartitions);
            }

            setEnableButtons();
        }

        // SubPartitions

        private void buttonEditSubPartition_Click(object sender, EventArgs e)
        {
            // Opens the subpartition dialog with its last argument false, unlike the add handler;
            // the dialog result is not checked and both lists are refreshed afterwards.
            if (listBoxSubPartitions.SelectedItem != null)
            {
                AttrPartitionSubPartRecord attrPSP =(AttrPartitionSubPartRecord) listBoxSubPartitions.SelectedItem;

                AttrSubPartitionAdd attrSubpartition = new AttrSubPartitionAdd(attrPSP.ParentAttributes,
                    attrPSP.PartitionRecord, attrPSP, false);

                LpgForm add = new LpgForm(attrSubpartition, Global.GetString("Edit subpartion attributes"));

                add.ShowDialog();

                refreshListBox(listBoxPartitions);
                refreshListBox(listBoxSubPartitions);
            }

            setEnableButtons();
        }

        /// <summary>
        /// Needs a selected partition; the new subpartition record is linked to it and to its
        /// dialog descriptor, and is added to the partition's list and the list box only on OK.
        /// </summary>
        private void buttonAddSubPartition_Click(object sender, EventArgs e)
        {
            if (listBoxPartitions.SelectedItem != null)
            {
                AttrPartitionRecord attrPartitionRecord = (AttrPartitionRecord)listBoxPartitions.SelectedItem;
                AttrPartitionSubPartRecord attrPartitionSubPartRecord = new AttrPartitionSubPartRecord(
                    attrPartitionRecord);

                AttrSubPartitionAdd attrSubpartition = new AttrSubPartitionAdd(attrPartitionRecord.ParentAttributes,
                    attrPartitionRecord, attrPartitionSubPartRecord, true);

                attrPartitionSubPartRecord.AttrSubPartitionAdd = attrSubpartition;
                LpgForm add = new LpgForm(attrSubpartition, Global.GetString("Add subpartion"));

                add.ShowDialog();

                if (add.DialogResult == DialogResult.OK)
                {
                    attrPartitionRecord.PartitionSubPart.SubPartitionsList.Add(attrPartitionSubPartRecord);
                    listBoxSubPartitions.Items.Add(attrPartitionSubPartRecord);
                }

                refreshListBox(listBoxPartitions);
                refreshListBox(listBoxSubPartitions);
            }
            setEnableButtons();
        }
        #endregion

        /// <summary>
        /// Rebuilds a list box from its own items: copies them out, clears, re-adds the same
        /// objects and restores the selection by reference. The copy is needed because Clear
        /// empties the collection being read. E.g. items A, B, C with B selected come back as A, B,
        /// C with B selected; with no selection and 3 items, index 0 is selected.
        /// </summary>
        private static void refreshListBox(DevExpress.XtraEditors.ListBoxControl listBox)
        {
            object selected = listBox.SelectedItem;
            ArrayList tempList = new ArrayList();
            foreach (object o in listBox.Items)
            {
                tempList.Add(o);
            }

            listBox.Items.Clear();
            foreach (object o in tempList)
            {
                listBox.Items.Add(o);
            }

            if(selected != null)
            {
                listBox.SelectedItem = selected;
            }
            else
            {
                if(listBox.Items.Count > 0)
                {
                    listBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Builds a Drop descriptor for the selected subpartition and stores it on the record only
        /// when the dialog returns OK; the subpartition itself stays in the list.
        /// </summary>
        private void buttonDropSubPartition_Click(object sender, EventArgs e)
        {
            if (listBoxSubPartitions.SelectedItem != null)
            {
                AttrPartitionSubPartRecord attrPartitionSubPartRecord =
                    (AttrPartitionSubPartRecord)listBoxSubPartitions.SelectedItem;

                AttrSubPartitionMergeSplitDrop attrSubpartitionMergeSplitDrop = new AttrSubPartitionMergeSplitDrop(
                    attrPartitionSubPartRecord.PartitionRecord,
                    attrPartitionSubPartRecord, EnumMergeSplitDrop.Drop);

                LpgForm drop = new LpgForm(attrSubpartitionMergeSplitDrop, Global.GetString("Drop subpartition"));

                drop.ShowDialog();

                if (drop.DialogResult == DialogResult.OK)
                {
                    attrPartitionSubPartRecord.AttrMergeSplitDrop = attrSubpartitionMergeSplitDrop;
                }
                refreshListBox(listBoxPartitions);
                refreshListBox(listBoxSubPartitions);
            }
            setEnableButtons();
        }

        /// <summary>
        /// Recomputes partition buttons from the selected partition and then delegates the
        /// subpartition buttons; with no selection it returns early and leaves every button as it
        /// was.
        /// </summary>
        private void setEnableButtons()
        {
            if (listBoxPartitions.SelectedItem == null)
            {
                return;
            }

            AttrPartitionRecord attrPartitionRecord = (AttrPartitionRecord)listBoxPartitions.SelectedItem;

            int index = listBoxPartitions.SelectedIndex;
            ArrayList partitions = attrPartitionRecord.ParentAttributes.AttrPartition.PartitionsList;
            // Partitions already marked dropped do not count, e.g. 3 partitions with 1 dropped
            // gives 2.
            int partitionsQuantity = GetNotDropedPartitionsQuantity(partitions);
            EnumPartitionType type = attrPartitionRecord.ParentAttributes.AttrPartition.PartitionsType;

            // For a dropped partition only Drop stays enabled; the subpartition list is disabled,
            // while the Add and Edit buttons and the subpartition buttons keep their previous
            // states.
            if(attrPartitionRecord.IsDropped)
            {
                buttonDropPartition.Enabled = true;
                buttonMergePartition.Enabled = false;
                buttonSplitPartition.Enabled = false;
                buttonExchangePartition.Enabled = false;
                listBoxSubPartitions.Enabled = false;
            }
            else
            {
                // Drop needs at least two live partitions, so the last live one cannot be dropped;
                // e.g. a count of 1 disables it.
                buttonDropPartition.Enabled = partitionsQuantity > 1;
                // Merge needs a following item: with 4 items and index 3, 3 < 3 is false and Merge
                // is disabled.
                buttonMergePartition.Enabled = index < listBoxPartitions.Items.Count - 1;

                // Range and List enable the same buttons; Hash also turns Merge off, overriding
                // the index test above. Any other type leaves these four buttons unchanged.
                switch (type)
                {
                    case EnumPartitionType.Range:
                        buttonAddPartition.Enabled = true;
                        buttonEditPartition.Enabled = true;
                        buttonSplitPartition.Enabled = true;
                        buttonExchangePartition.Enabled = true;
                        break;

                    case EnumPartitionType.List:
                        buttonAddPartition.Enabled = true;
                        buttonEditPartition.Enabled = true;
                        buttonSplitPartition.Enabled = true;
                        buttonExchangePartition.Enabled = true;
                        break;

                    case EnumPartitionType.Hash:
                        buttonMergePartition.Enabled = false;
                        buttonAddPartition.Enabled = true;
                        buttonEditPartition.Enabled = true;
                        buttonExchangePartition.Enabled = true;
                        buttonSplitPartition.Enabled = true;
                        break;
                }

                // Reached only for partitions not marked dropped.
                setSubPartitionsButtons(attrPartitionRecord);
            }
        }

        /// <summary>
        /// With no subpartitions or a dropped partition, the list and all subpartition buttons
        /// except Exchange are disabled. Otherwise Add is enabled only for Range partitioning, and
        /// the per-item buttons are disabled when no subpartition is selected; with a selection
        /// they are left for selectedSubPartitionChanged to set.
        /// </summary>
        private void setSubPartitionsButtons(AttrPartitionRecord partitionRecord)
        {
            if(partitionRecord.PartitionSubPart.SubPartitionsList == null
               || partitionRecord.PartitionSubPart.SubPartitionsList.Count == 0
               || partitionRecord.IsDropped)
            {
                listBoxSubPartitions.Enabled = false;
                buttonAddSubPartition.Enabled = false;
                buttonDropSubPartition.Enabled = false;
                buttonEditSubPartition.Enabled = false;
                buttonMergeSubpartition.Enabled = false;
                buttonSplitSubPartition.Enabled = false;
                return;
            }
            else
            {
                buttonAddSubPartition.Enabled =
                    partitionRecord.ParentAttributes.AttrPartition.PartitionsType == 
                    EnumPartitionType.Range;

                listBoxSubPartitions.Enabled = true;

                if (listBoxSubPartitions.SelectedItem == null)
                {
                    buttonDropSubPartition.Enabled = false;
                    buttonEditSubPartition.Enabled = false;
                    buttonMergeSubpartition.Enabled = false;
                    buttonSplitSubPartition.Enabled = false;
                    return;
                }
            }
        }

        /// <summary>
        /// Runs on each subpartition selection change: no selection disables the per-item buttons;
        /// with a selection, Edit and Merge are enabled, and Drop and Split are enabled unless the
        /// subpartition type is Hash.
        /// </summary>
        private void selectedSubPartitionChanged()
        {
            if (listBoxSubPartitions.SelectedItem == null)
            {
                buttonDropSubPartition.Enabled = false;
                buttonEditSubPartition.Enabled = false;
                buttonMergeSubpartition.Enabled = false;
                buttonSplitSubPartition.Enabled = false;
                return;
            }
            else
            {
                AttrPartitionSubPartRecord attrSubPartitionRecord =
                    (AttrPartitionSubPartRecord)listBoxSubPartitions.SelectedItem;

                buttonDropSubPartition.Enabled = !(attrSubPartitionRecord.ParentAttributes.AttrPartition.SubPartitionsType
                    == EnumSubPartitionType.Hash);

                // Split follows Drop, so both are off together for Hash subpartitions.
                buttonSplitSubPartition.Enabled = buttonDropSubPartition.Enabled;

                buttonEditSubPartition.Enabled = true;
                buttonMergeSubpartition.Enabled = true;
            }
        }

        /// <summary>
        /// Counts records not marked IsDropped; the foreach cast throws InvalidCastException if the
        /// ArrayList holds any other type, and an empty list gives 0.
        /// </summary>
        private int GetNotDropedPartitionsQuantity(ArrayList partitions)
        {
            int quantity = 0;
            foreach (AttrPartitionRecord partition in partitions)
            {
                if (!partition.IsDropped)
                {
                    quantity++;
                }
            }
            return quantity;
        }

        private void listBoxPartitions_SelectedIndexChanged_1(object sender, EventArgs e)
        {
            // A new partition selection reloads the subpartitions, heading and button states
            // together.
            refreshData();
        }

        private void listBoxSubPartitions_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the subpartition buttons depend on this selection, so the partition-level state
            // is not recomputed.
            selectedSubPartitionChanged();
        }

        /// <summary>
        /// Disposes the components container when present before the base class releases the rest.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Builds the layout: panel1 holds the property grid, panel2 holds the partition panel and
        /// the subpartition panel, and a splitter separates the areas. Sizes and texts come from
        /// the resource file, event handlers are wired here, and layout stays suspended until every
        /// control is configured.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources =
                new System.ComponentModel.ComponentResourceManager(typeof(AlterPartitionsControl));
            this.panel1 = new Panel();
            this.Lpg = new LivePropertyGrid();
            this.panel2 = new Panel();
            this.panel4 = new Panel();
            this.listBoxSubPartitions = new DevExpress.XtraEditors.ListBoxControl();
            this.labelCurPartitionName = new Label();
            this.buttonSplitSubPartition = new DevExpress.XtraEditors.SimpleButton();
            this.buttonMergeSubpartition = new DevExpress.XtraEditors.SimpleButton();
            this.buttonExchangeSubpartition = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDropSubPartition = new DevExpress.XtraEditors.SimpleButton();
            this.buttonEditSubPartition = new DevExpress.XtraEditors.SimpleButton();
            this.buttonAddSubPartition = new DevExpress.XtraEditors.SimpleButton();
            this.label2 = new Label();
            this.panel3 = new Panel();
            this.listBoxPartitions = new DevExpress.XtraEditors.ListBoxControl();
            this.buttonSplitPartition = new DevExpress.XtraEditors.SimpleButton();
            this.buttonMergePartition = new DevExpress.XtraEditors.SimpleButton();
            this.buttonExchangePartition = new DevExpress.XtraEditors.SimpleButton();
            this.buttonDropPartition = new DevExpress.XtraEditors.SimpleButton();
            this.buttonEditPartition = new DevExpress.XtraEditors.SimpleButton();
            this.buttonAddPartition = new DevExpress.XtraEditors.SimpleButton();
            this.label1 = new Label();
            this.splitter1 = new Splitter();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxSubPartitions)).BeginInit();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.listBoxPartitions)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.Lpg);
            resources.ApplyResources(this.panel1, "panel1");
            this.helpTopicProvider.SetHelpFile(this.panel1, "");
            this.helpTopicProvider.SetHelpTopic(this.panel1, "");
            this.panel1.Name = "panel1";
            // 
            // Lpg
            // 
            resources.ApplyResources(this.Lpg, "Lpg");
            this.helpTopicProvider.SetHelpFile(this.Lpg, "");
            this.helpTopicProvider.SetHelpTopic(this.Lpg, "");
            this.Lpg.LineColor = SystemColors.ScrollBar;
            this.Lpg.Name = "Lpg";
            this.Lpg.PropertySort = PropertySort.NoSort;
            this.Lpg.ToolbarVisible = false;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel4);
            this.panel2.Controls.Add(this.panel3);
            resources.ApplyResources(this.panel2, "panel2");
            this.helpTopicProvider.SetHelpFile(this.panel2, "");
            this.helpTopicProvider.SetHelpTopic(this.panel2, "");
            this.panel2.Name = "panel2";
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.listBoxSubPartitions);
            this.panel4.Controls.Add(this.labelCurPartitionName);
            this.panel4.Controls.Add(this.buttonSplitSubPartition);
            this.panel4.Controls.Add(this.buttonMergeSubpartition);
            this.panel4.Controls.Add(this.buttonExchangeSubpartition);
            this.panel4.Controls.Add(this.buttonDropSubPartition);
            this.panel4.Controls.Add(this.buttonEditSubPartition);
            this.panel4.Controls.Add(this.buttonAddSubPartition);
            this.panel4.Controls.Add(this.label2);
            resources.ApplyResources(this.panel4, "panel4");
            this.helpTopicProvider.SetHelpFile(this.panel4, "");
            this.helpTopicProvider.SetHelpTopic(this.panel4, "");
            this.panel4.Name = "panel4";
            // 
            // listBoxSubPartitions
            // 
            resources.ApplyResources(this.listBoxSubPartitions, "listBoxSubPartitions");
            this.helpTopicProvider.SetHelpFile(this.listBoxSubPartitions, "");
            this.helpTopicProvider.SetHelpTopic(this.listBoxSubPartitions, "");
            this.listBoxSubPartitions.Name = "listBoxSubPartitions";
            this.listBoxSubPartitions.SelectedIndexChanged += new EventHandler(this.listBoxSubPartitions_SelectedIndexChanged);
            // 
            // labelCurPartitionName
            // 
            this.helpTopicProvider.SetHelpFile(this.labelCurPartitionName, "");
            this.helpTopicProvider.SetHelpTopic(this.labelCurPartitionName, "");
            resources.ApplyResources(this.labelCurPartitionName, "labelCurPartitionName");
            this.labelCurPartitionName.Name = "labelCurPartitionName";
            // 
            // buttonSplitSubPartition
            // 
            resources.ApplyResources(this.buttonSplitSubPartition, "buttonSplitSubPartition");
            this.helpTopicProvider.SetHelpFile(this.buttonSplitSubPartition, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonSplitSubPartition, "");
            this.buttonSplitSubPartition.Name = "buttonSplitSubPartition";
            this.buttonSplitSubPartition.Click += new EventHandler(this.buttonSplit_Click);
            // 
            // buttonMergeSubpartition
            // 
            resources.ApplyResources(this.buttonMergeSubpartition, "buttonMergeSubpartition");
            this.helpTopicProvider.SetHelpFile(this.buttonMergeSubpartition, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonMergeSubpartition, "");
            this.buttonMergeSubpartition.Name = "buttonMergeSubpartition";
            this.buttonMergeSubpartition.Click += new EventHandler(this.buttonMerge_Click);
            // 
            // buttonExchangeSubpartition
            // 
            resources.ApplyResources(this.buttonExchangeSubpartition, "buttonExchangeSubpartition");
            this.helpTopicProvider.SetHelpFile(this.buttonExchangeSubpartition, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonExchangeSubpartition, "");
            this.buttonExchangeSubpartition.Name = "buttonExchangeSubpartition";
            this.buttonExchangeSubpartition.Click += new EventHandler(this.buttonExchange_Click);
            // 
            // buttonDropSubPartition
            // 
            resources.ApplyResources(this.buttonDropSubPartition, "buttonDropSubPartition");
            this.helpTopicProvider.SetHelpFile(this.buttonDropSubPartition, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonDropSubPartition, "");
            this.buttonDropSubPartition.Name = "buttonDropSubPartition";
            this.buttonDropSubPartition.Click += new EventHandler(this.buttonDropSubPartition_Click);
            // 
            // buttonEditSubPartition
            // 
            resources.ApplyResources(this.buttonEditSubPartition, "buttonEditSubPartition");
            this.helpTopicProvider.SetHelpFile(this.buttonEditSubPartition, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonEditSubPartition, "");
            this.buttonEditSubPartition.Name = "buttonEditSubPartition";
            this.buttonEditSubPartition.Click += new EventHandler(this.buttonEditSubPartition_Click);
            // 
            // buttonAddSubPartition
            // 
            resources.ApplyResources(this.buttonAddSubPartition, "buttonAddSubPartition");
            this.helpTopicProvider.SetHelpFile(this.buttonAddSubPartition, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonAddSubPartition, "");
            this.buttonAddSubPartition.Name = "buttonAddSubPartition";
            this.buttonAddSubPartition.Click += new EventHandler(this.buttonAddSubPartition_Click);
            // 
            // label2
            // 
            this.helpTopicProvider.SetHelpFile(this.label2, "");
            this.helpTopicProvider.SetHelpTopic(this.label2, "");
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.listBoxPartitions);
            this.panel3.Controls.Add(this.buttonSplitPartition);
            this.panel3.Controls.Add(this.buttonMergePartition);
            this.panel3.Controls.Add(this.buttonExchangePartition);
            this.panel3.Controls.Add(this.buttonDropPartition);
            this.panel3.Controls.Add(this.buttonEditPartition);
            this.panel3.Controls.Add(this.buttonAddPartition);
            this.panel3.Controls.Add(this.label1);
            resources.ApplyResources(this.panel3, "panel3");
            this.helpTopicProvider.SetHelpFile(this.panel3, "");
            this.helpTopicProvider.SetHelpTopic(this.panel3, "");
            this.panel3.Name = "panel3";
            // 
            // listBoxPartitions
            // 
            resources.ApplyResources(this.listBoxPartitions, "listBoxPartitions");
            this.helpTopicProvider.SetHelpFile(this.listBoxPartitions, "");
            this.helpTopicProvider.SetHelpTopic(this.listBoxPartitions, "");
            this.listBoxPartitions.Name = "listBoxPartitions";
            this.listBoxPartitions.SelectedIndexChanged += new EventHandler(this.listBoxPartitions_SelectedIndexChanged_1);
            // 
            // buttonSplitPartition
            // 
            resources.ApplyResources(this.buttonSplitPartition, "buttonSplitPartition");
            this.helpTopicProvider.SetHelpFile(this.buttonSplitPartition, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonSplitPartition, "");
            this.buttonSplitPartition.Name = "buttonSplitPartition";
            this.buttonSplitPartition.Click += new EventHandler(this.buttonSplitPartition_Click);
            // 
            // buttonMergePartition
            // 
            resources.ApplyResources(this.buttonMergePartition, "buttonMergePartition");
            this.helpTopicProvider.SetHelpFile(this.buttonMergePartition, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonMergePartition, "");
            this.buttonMergePartition.Name = "buttonMergePartition";
            this.buttonMergePartition.Click += new EventHandler(this.buttonMergePartition_Click);
            // 
            // buttonExchangePartition
            // 
            resources.ApplyResources(this.buttonExchangePartition, "buttonExchangePartition");
            this.helpTopicProvider.SetHelpFile(this.buttonExchangePartition, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonExchangePartition, "");
            this.buttonExchangePartition.Name = "buttonExchangePartition";
            this.buttonExchangePartition.Click += new EventHandler(this.buttonExchangePartition_Click);
            // 
            // buttonDropPartition
            // 
            resources.ApplyResources(this.buttonDropPartition, "buttonDropPartition");
            this.helpTopicProvider.SetHelpFile(this.buttonDropPartition, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonDropPartition, "");
            this.buttonDropPartition.Name = "buttonDropPartition";
            this.buttonDropPartition.Click += new EventHandler(this.buttonDropPartition_Click);
            // 
            // buttonEditPartition
            // 
            resources.ApplyResources(this.buttonEditPartition, "buttonEditPartition");
            this.helpTopicProvider.SetHelpFile(this.buttonEditPartition, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonEditPartition, "");
            this.buttonEditPartition.Name = "buttonEditPartition";
            this.buttonEditPartition.Click += new EventHandler(this.buttonEditPartition_Click);
            // 
            // buttonAddPartition
            // 
            resources.ApplyResources(this.buttonAddPartition, "buttonAddPartition");
            this.helpTopicProvider.SetHelpFile(this.buttonAddPartition, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonAddPartition, "");
            this.buttonAddPartition.Name = "buttonAddPartition";
            this.buttonAddPartition.Click += new EventHandler(this.buttonAddPartition_Click);
            // 
            // label1
            // 
            this.helpTopicProvider.SetHelpFile(this.label1, "");
            this.helpTopicProvider.SetHelpTopic(this.label1, "");
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // splitter1
            // 
            this.splitter1.BackColor = SystemColors.ControlDark;
            resources.ApplyResources(this.splitter1, "splitter1");
            this.helpTopicProvider.SetHelpFile(this.splitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.splitter1, "");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // AlterPartitionsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "AlterPartitionsControl";
            this.SizeChanged += new EventHandler(this.AlterPartitionsControl_SizeChanged);
            this.panel1.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listBoxSubPartitions)).EndInit();
            this.panel3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.listBoxPartitions)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
