/*
 * Edits a partition record's AttrPartitionExchange object in a property grid inside a modal
 * OK/Cancel dialog. ShowForm binds the grid, adds the exchange partition name to the title and
 * blocks until the user closes the dialog. The chosen button is left in DialogResult.
 */
using Quest.Toad.GlobalizedProperties;
using Quest.Toad.Gui;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace Quest.Toad.Oracle.Doe.Partitions.Alter
{
    public sealed class PartitionExchangeForm : BaseDialogForm
    {
        /// <summary>
        /// Set by ShowForm.
        /// </summary>
        AttrPartitionRecord _partitionRecord;
        private IContainer components;
        private LivePropertyGrid Lpg;
        private SimpleButton buttonCancel;
        private SimpleButton buttonOK;

        public PartitionExchangeForm()
        {
            InitializeComponent();
        }

        public void ShowForm(AttrPartitionRecord partitionRecord)
        {
            _partitionRecord = partitionRecord;
            Lpg.SelectedObject = _partitionRecord.AttrPartitionExchange;
            // Adds to the current title rather than replacing it. For example, a title T and
            // exchange name P1 become "T P1", and calling ShowForm again on the same instance adds
            // the name a second time.
            Text = Text + " " + _partitionRecord.AttrPartitionExchange.ExchangePartitionName;
            ShowDialog();
        }

        /// <summary>
        /// Sets DialogResult before Close so the caller can see that the dialog was cancelled.
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// Records OK the same way before closing.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            DialogResult = System.Windows.Forms.DialogResult.OK;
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
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PartitionExchangeForm));
            Lpg = new LivePropertyGrid();
            buttonCancel = new SimpleButton();
            buttonOK = new SimpleButton();
            SuspendLayout();
            // 
            // Lpg
            // 
            resources.ApplyResources(Lpg, "Lpg");
            helpTopicProvider.SetHelpFile(Lpg, "");
            helpTopicProvider.SetHelpTopic(Lpg, "");
            Lpg.LineColor = SystemColors.ScrollBar;
            Lpg.Name = "Lpg";
            Lpg.PropertySort = PropertySort.NoSort;
            Lpg.ToolbarVisible = false;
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
            // PartitionExchangeForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(buttonCancel);
            Controls.Add(buttonOK);
            Controls.Add(Lpg);
            FormBorderStyle = FormBorderStyle.Sizable;
            helpTopicProvider.SetHelpFile(this, "");
            helpTopicProvider.SetHelpTopic(this, "");
            Name = "PartitionExchangeForm";
            ShowIcon = false;
            SizeGripStyle = SizeGripStyle.Hide;
            ResumeLayout(false);
        }
    }
}
