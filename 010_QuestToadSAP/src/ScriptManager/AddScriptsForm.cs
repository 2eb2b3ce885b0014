/*
 * Dialog that collects SQL script file paths along with group and description text. The user fills
 * the list through a multi-select open-file dialog limited to *.sql files and can remove selected
 * entries. OK and Cancel carry DialogResult values, so ShowDialog returns the button that closed
 * the form. A caller can preload the list through Files before showing the dialog, then read
 * Files, Group and Description afterwards.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Quest.Toad.Gui;
using Quest.Toad.Util;
using Quest.Toad.Util.Iterators;
using Quest.Toad.I18N;
using System.ComponentModel;
using Quest.Toad.SAP;

namespace Quest.Toad.SAP.ScriptManager
{
    public class AddScriptsForm : BaseDialogForm
    {
        private IContainer components;
        private ListBoxControl lbFiles;
        private SimpleButton btnRemove;
        private SimpleButton btnAdd;
        private LabelControl labelControl1;
        private LabelControl labelControl2;
        private LabelControl labelControl3;
        private ButtonEdit beGroup;
        private TextEdit teDescription;
        private SimpleButton btnCancel;
        private SimpleButton btnOK;

        public AddScriptsForm()
        {
            InitializeComponent();
            // The dialog starts with an empty list, and Files can fill it later.
            lbFiles.Items.Clear();
        }

        public string[] Files
        {
            get
            {
                List<string> list = new List<string>();
                // Each list item is turned back into a string with ToString, in display order, so
                // paths from the setter and from the Add button come out alike.
                list.AddRange(Enumerable.Select<object, string>((IEnumerable<object>)Enumerable.Cast<object>((IEnumerable)lbFiles.Items), (Func<object, string>)(item => item.ToString())));
                return list.ToArray();
            }
            set
            {
                lbFiles.Items.Clear();
                // A null array leaves the list empty instead of failing.
                if (value == null)
                    return;
                lbFiles.Items.AddRange((object[])value);
            }
        }

        public string Group
        {
            get
            {
                return ((Control)beGroup).Text;
            }
        }

        public string Description
        {
            get
            {
                return ((Control)teDescription).Text;
            }
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            foreach (object current in new IterIsolate((IEnumerable)((BaseListBoxControl)lbFiles).SelectedItems))
            {
                lbFiles.Items.Remove(current);
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.Filter = "SQL Files (*.sql)|*.sql";
                openFileDialog.Multiselect = true;
                // Cancelling, or getting no FileNames, returns without touching the list.
                if (!openFileDialog.ShowDialog().Equals((object)DialogResult.OK) || openFileDialog.FileNames == null)
                    return;
                // Paths already in the list are not skipped, so choosing the same file twice lists
                // it twice.
                lbFiles.Items.AddRange((object[])openFileDialog.FileNames);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// The list uses MultiSimple selection, so each click toggles an item, and Remove acts on
        /// every toggled item.
        /// </summary>
        private void InitializeComponent()
        {
            lbFiles = new DevExpress.XtraEditors.ListBoxControl();
            btnRemove = new DevExpress.XtraEditors.SimpleButton();
            btnAdd = new DevExpress.XtraEditors.SimpleButton();
            labelControl1 = new DevExpress.XtraEditors.LabelControl();
            labelControl2 = new DevExpress.XtraEditors.LabelControl();
            labelControl3 = new DevExpress.XtraEditors.LabelControl();
            beGroup = new DevExpress.XtraEditors.ButtonEdit();
            teDescription = new DevExpress.XtraEditors.TextEdit();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            btnOK = new DevExpress.XtraEditors.SimpleButton();
            ((ISupportInitialize)lbFiles).BeginInit();
            ((ISupportInitialize)beGroup.Properties).BeginInit();
            ((ISupportInitialize)teDescription.Properties).BeginInit();
            this.SuspendLayout();
            globalImageListManager.SetGlobalImages((Component)toolTip, (string[])null);
            helpTopicProvider.SetHelpFile((Control)lbFiles, "");
            helpTopicProvider.SetHelpTopic((Control)lbFiles, "");
            lbFiles.Location = new System.Drawing.Point(94, 23);
            lbFiles.Name = "lbFiles";
            lbFiles.SelectionMode = SelectionMode.MultiSimple;
            lbFiles.Size = new System.Drawing.Size(642, 280);
            lbFiles.TabIndex = 0;
            globalImageListManager.SetGlobalImages((Component)btnRemove, (string[])null);
            helpTopicProvider.SetHelpFile((Control)btnRemove, "");
            helpTopicProvider.SetHelpTopic((Control)btnRemove, "");
            btnRemove.Location = new System.Drawing.Point(661, 309);
            btnRemove.Name = "btnRemove";
            btnRemove.Size = new System.Drawing.Size(75, 23);
            btnRemove.TabIndex = 1;
            btnRemove.Text = "Remove";
            btnRemove.Click += new EventHandler(btnRemove_Click);
            globalImageListManager.SetGlobalImages((Component)btnAdd, (string[])null);
            helpTopicProvider.SetHelpFile((Control)btnAdd, "");
            helpTopicProvider.SetHelpTopic((Control)btnAdd, "");
            btnAdd.Location = new System.Drawing.Point(580, 309);
            btnAdd.Name = "btnAdd";
            btnAdd.Size = new System.Drawing.Size(75, 23);
            btnAdd.TabIndex = 2;
            btnAdd.Text = "Add...";
            btnAdd.Click += new EventHandler(btnAdd_Click);
            helpTopicProvider.SetHelpFile((Control)labelControl1, "");
            helpTopicProvider.SetHelpTopic((Control)labelControl1, "");
            labelControl1.Location = new System.Drawing.Point(12, 23);
            labelControl1.Name = "labelControl1";
            labelControl1.Size = new System.Drawing.Size(36, 13);
            labelControl1.TabIndex = 3;
            labelControl1.Text = "Scripts:";
            helpTopicProvider.SetHelpFile((Control)labelControl2, "");
            helpTopicProvider.SetHelpTopic((Control)labelControl2, "");
            labelControl2.Location = new System.Drawing.Point(12, 347);
            labelControl2.Name = "labelControl2";
            labelControl2.Size = new System.Drawing.Size(33, 13);
            labelControl2.TabIndex = 4;
            labelControl2.Text = "Group:";
            helpTopicProvider.SetHelpFile((Control)labelControl3, "");
            helpTopicProvider.SetHelpTopic((Control)labelControl3, "");
            labelControl3.Location = new System.Drawing.Point(12, 373);
            labelControl3.Name = "labelControl3";
            labelControl3.Size = new System.Drawing.Size(57, 13);
            labelControl3.TabIndex = 5;
            labelControl3.Text = "Description:";
            helpTopicProvider.SetHelpFile((Control)beGroup, "");
            helpTopicProvider.SetHelpTopic((Control)beGroup, "");
            beGroup.Location = new System.Drawing.Point(94, 344);
            beGroup.Name = "beGroup";
            beGroup.Properties.Buttons.AddRange(new EditorButton[1]
            {
                new EditorButton(ButtonPredefines.Ellipsis)
            });
            beGroup.Size = new System.Drawing.Size(642, 20);
            beGroup.TabIndex = 6;
            helpTopicProvider.SetHelpFile((Control)teDescription, "");
            helpTopicProvider.SetHelpTopic((Control)teDescription, "");
            teDescription.Location = new System.Drawing.Point(94, 370);
            teDescription.Name = "teDescription";
            teDescription.Size = new System.Drawing.Size(642, 20);
            teDescription.TabIndex = 7;
            btnCancel.DialogResult = DialogResult.Cancel;
            globalImageListManager.SetGlobalImages((Component)btnCancel, (string[])null);
            helpTopicProvider.SetHelpFile((Control)btnCancel, "");
            helpTopicProvider.SetHelpTopic((Control)btnCancel, "");
            btnCancel.Location = new System.Drawing.Point(661, 402);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.TabIndex = 8;
            btnCancel.Text = "Cancel";
            btnOK.DialogResult = DialogResult.OK;
            globalImageListManager.SetGlobalImages((Component)btnOK, (string[])null);
            helpTopicProvider.SetHelpFile((Control)btnOK, "");
            helpTopicProvider.SetHelpTopic((Control)btnOK, "");
            btnOK.Location = new System.Drawing.Point(580, 402);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.TabIndex = 9;
            btnOK.Text = "OK";
            this.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(756, 437);
            this.Controls.Add((Control)btnOK);
            this.Controls.Add((Control)btnCancel);
            this.Controls.Add((Control)teDescription);
            this.Controls.Add((Control)beGroup);
            this.Controls.Add((Control)labelControl3);
            this.Controls.Add((Control)labelControl2);
            this.Controls.Add((Control)labelControl1);
            this.Controls.Add((Control)btnAdd);
            this.Controls.Add((Control)btnRemove);
            this.Controls.Add((Control)lbFiles);
            helpTopicProvider.SetHelpFile((Control)this, "");
            helpTopicProvider.SetHelpTopic((Control)this, "");
            this.Name = nameof(AddScriptsForm);
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Add scripts";
            ((ISupportInitialize)lbFiles).EndInit();
            ((ISupportInitialize)beGroup.Properties).EndInit();
            ((ISupportInitialize)teDescription.Properties).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
