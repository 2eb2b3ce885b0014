/*
 * Runs a two-tab dialog for merging or splitting partitions. The General tab holds
 * PartitionMergeSplitGeneralControl, which is activated with the mode and the partition record.
 * The Storage tab holds a categorized property grid bound to the record's StoragePhysical object.
 * Both buttons copy the control's UpperBoundForSplit into the record's
 * AttrMergeSplit.SplitUpperBound before closing, so ShowForm must run before either button is
 * clicked.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using Quest.Toad.Util;

namespace Quest.Toad.Oracle.Doe.Partitions.Alter
{
    public sealed class PartitionMergeSplitForm : BaseDialogForm
    {
        /// <summary>
        /// Set by ShowForm. Both button handlers dereference it.
        /// </summary>
        private AttrPartitionRecord _partitionRecord;
        private IContainer components;
        private TabControl tabControl1;
        private TabPage tabPageGeneral;
        private TabPage tabPageStorage;
        private SimpleButton buttonCancel;
        private SimpleButton buttonOK;
        private PartitionMergeSplitGeneralControl partitionMergeSplitGeneralControl;
        private LivePropertyGrid PhysicalAttrLPG;

        public PartitionMergeSplitForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The title is looked up through Global.GetString for the chosen mode. The general control
        /// and the storage grid are bound before ShowDialog, so both tabs are filled when the
        /// dialog opens.
        /// </summary>
        public void ShowForm(bool mergeIndicator, AttrPartitionRecord partitionRecord)
        {
            _partitionRecord = partitionRecord;
            if (mergeIndicator)
            {
                Text = Global.GetString("Merge Partitions");
            }
            else
            {
                Text = Global.GetString("Split Partition");
            }
            partitionMergeSplitGeneralControl.ActivateControl(mergeIndicator, partitionRecord);
            PhysicalAttrLPG.SelectedObject = partitionRecord.StoragePhysical;
            ShowDialog();
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
            // Copies the split upper bound from the general control into the record before the
            // dialog closes.
            _partitionRecord.AttrMergeSplit.SplitUpperBound = partitionMergeSplitGeneralControl.UpperBoundForSplit;
            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            // Cancel copies the same value as OK, so SplitUpperBound holds the control's value
            // after either button. Callers tell the two apart through DialogResult.
            _partitionRecord.AttrMergeSplit.SplitUpperBound = partitionMergeSplitGeneralControl.UpperBoundForSplit;
            Close();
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PartitionMergeSplitForm));
            tabControl1 = new TabControl();
            tabPageGeneral = new TabPage();
            partitionMergeSplitGeneralControl = new PartitionMergeSplitGeneralControl();
            tabPageStorage = new TabPage();
            buttonCancel = new SimpleButton();
            buttonOK = new SimpleButton();
            PhysicalAttrLPG = new LivePropertyGrid();
            tabControl1.SuspendLayout();
            tabPageGeneral.SuspendLayout();
            tabPageStorage.SuspendLayout();
            SuspendLayout();
            // 
            // tabControl1
            // 
            resources.ApplyResources(tabControl1, "tabControl1");
            tabControl1.Controls.Add(tabPageGeneral);
            tabControl1.Controls.Add(tabPageStorage);
            helpTopicProvider.SetHelpFile(tabControl1, "");
            helpTopicProvider.SetHelpTopic(tabControl1, "");
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            // 
            // tabPageGeneral
            // 
            tabPageGeneral.Controls.Add(partitionMergeSplitGeneralControl);
            helpTopicProvider.SetHelpFile(tabPageGeneral, "");
            helpTopicProvider.SetHelpTopic(tabPageGeneral, "");
            resources.ApplyResources(tabPageGeneral, "tabPageGeneral");
            tabPageGeneral.Name = "tabPageGeneral";
            tabPageGeneral.UseVisualStyleBackColor = true;
            // 
            // partitionMergeSplitGeneralControl
            // 
            resources.ApplyResources(partitionMergeSplitGeneralControl, "partitionMergeSplitGeneralControl");
            helpTopicProvider.SetHelpFile(partitionMergeSplitGeneralControl, "");
            helpTopicProvider.SetHelpTopic(partitionMergeSplitGeneralControl, "");
            partitionMergeSplitGeneralControl.Name = "partitionMergeSplitGeneralControl";
            // 
            // tabPageStorage
            // 
            tabPageStorage.Controls.Add(PhysicalAttrLPG);
            helpTopicProvider.SetHelpFile(tabPageStorage, "");
            helpTopicProvider.SetHelpTopic(tabPageStorage, "");
            resources.ApplyResources(tabPageStorage, "tabPageStorage");
            tabPageStorage.Name = "tabPageStorage";
            tabPageStorage.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            resources.ApplyResources(buttonCancel, "buttonCancel");
            helpTopicProvider.SetHelpFile(buttonCancel, "");
            helpTopicProvider.SetHelpTopic(buttonCancel, "");
            buttonCancel.Name = "buttonCancel";
            buttonCancel.Click += new EventHandler(buttonCancel_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(buttonOK, "buttonOK");
            helpTopicProvider.SetHelpFile(buttonOK, "");
            helpTopicProvider.SetHelpTopic(buttonOK, "");
            buttonOK.Name = "buttonOK";
            buttonOK.Click += new EventHandler(buttonOK_Click);
            // 
            // PhysicalAttrLPG
            // 
            resources.ApplyResources(PhysicalAttrLPG, "PhysicalAttrLPG");
            helpTopicProvider.SetHelpFile(PhysicalAttrLPG, "");
            helpTopicProvider.SetHelpTopic(PhysicalAttrLPG, "");
            PhysicalAttrLPG.Name = "PhysicalAttrLPG";
            PhysicalAttrLPG.PropertySort = PropertySort.Categorized;
            PhysicalAttrLPG.ToolbarVisible = false;
            // 
            // PartitionMergeSplitForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(tabControl1);
            FormBorderStyle = FormBorderStyle.Sizable;
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "PartitionMergeSplitForm";
            ShowIcon = false;
            SizeGripStyle = SizeGripStyle.Hide;
            tabControl1.ResumeLayout(false);
            tabPageGeneral.ResumeLayout(false);
            tabPageStorage.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
