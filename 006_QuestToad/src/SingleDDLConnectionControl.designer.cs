using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using Quest.Toad.Controls;

namespace Quest.Toad {
    public partial class SingleDDLConnectionControl : BaseUserControl {

        #region begin "Component Designer generated code"
        private IContainer components;
        private LabelControl labelControl7;
        private TextEdit teDatabaseName;
        private LabelControl labelControl1;
        private ComboBoxEdit cbProviderType;
        private LabelControl labelControl2;
        private TextEdit teVersion;
        private LabelControl labelControl3;
        private ListBoxControl lbDDLFiles;
        private SimpleButton btnAddFile;
        private SimpleButton btnRemove;
        private DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider validationProvider;
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new global::System.ComponentModel.Container();
            global::DevExpress.XtraEditors.DXErrorProvider.ConditionValidationRule conditionValidationRule1 = new global::DevExpress.XtraEditors.DXErrorProvider.ConditionValidationRule();
            this.labelControl7 = new global::DevExpress.XtraEditors.LabelControl();
            this.teDatabaseName = new global::DevExpress.XtraEditors.TextEdit();
            this.labelControl1 = new global::DevExpress.XtraEditors.LabelControl();
            this.cbProviderType = new global::DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl2 = new global::DevExpress.XtraEditors.LabelControl();
            this.teVersion = new global::DevExpress.XtraEditors.TextEdit();
            this.labelControl3 = new global::DevExpress.XtraEditors.LabelControl();
            this.lbDDLFiles = new global::DevExpress.XtraEditors.ListBoxControl();
            this.btnAddFile = new global::DevExpress.XtraEditors.SimpleButton();
            this.btnRemove = new global::DevExpress.XtraEditors.SimpleButton();
            this.validationProvider = new DevExpress.XtraEditors.DXErrorProvider.DXValidationProvider(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.teDatabaseName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProviderType.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.teVersion.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbDDLFiles)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.validationProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.IconSize = global::DevExpress.Utils.ToolTipIconSize.Large;
            this.toolTip.ImageIndex = 1;
            // 
            // labelControl7
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl7, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl7, "");
            this.labelControl7.Location = new System.Drawing.Point(3, 32);
            this.labelControl7.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelControl7.Name = "labelControl7";
            this.labelControl7.Size = new System.Drawing.Size(79, 13);
            this.labelControl7.TabIndex = 2;
            this.labelControl7.Text = "Database name:";
            this.labelControl7.Visible = false;
            // 
            // teDatabaseName
            // 
            this.helpTopicProvider.SetHelpFile(this.teDatabaseName, "");
            this.helpTopicProvider.SetHelpTopic(this.teDatabaseName, "");
            this.teDatabaseName.Location = new System.Drawing.Point(88, 29);
            this.teDatabaseName.Name = "teDatabaseName";
            this.teDatabaseName.Size = new System.Drawing.Size(165, 20);
            this.teDatabaseName.TabIndex = 3;
            this.teDatabaseName.Visible = false;
            this.teDatabaseName.EditValueChanged += new System.EventHandler(this.teDatabaseName_EditValueChanged);
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(3, 11);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(69, 13);
            this.labelControl1.TabIndex = 4;
            this.labelControl1.Text = "Provider type:";
            // 
            // cbProviderType
            // 
            this.cbProviderType.EditValue = "LUW";
            this.cbProviderType.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.cbProviderType, "");
            this.helpTopicProvider.SetHelpTopic(this.cbProviderType, "");
            this.cbProviderType.Location = new System.Drawing.Point(78, 8);
            this.cbProviderType.Name = "cbProviderType";
            this.cbProviderType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            this.cbProviderType.Properties.Items.AddRange(new object[] { "LUW" });
            this.cbProviderType.Size = new System.Drawing.Size(175, 20);
            this.cbProviderType.TabIndex = 5;
            this.cbProviderType.ToolTip = "Only LUW databases are supported";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(3, 32);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(39, 13);
            this.labelControl2.TabIndex = 6;
            this.labelControl2.Text = "Version:";
            // 
            // teVersion
            // 
            this.teVersion.EditValue = "";
            this.helpTopicProvider.SetHelpFile(this.teVersion, "");
            this.helpTopicProvider.SetHelpTopic(this.teVersion, "");
            this.teVersion.Location = new System.Drawing.Point(78, 29);
            this.teVersion.Name = "teVersion";
            this.teVersion.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.False;
            this.teVersion.Properties.Mask.BeepOnError = true;
            this.teVersion.Properties.Mask.EditMask = "[0-9]{1,3}\\.[0-9]{1,3}\\.[0-9]{1,3}";
            this.teVersion.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.teVersion.Properties.Mask.PlaceHolder = '0';
            this.teVersion.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.teVersion.Size = new System.Drawing.Size(175, 20);
            this.teVersion.TabIndex = 7;
            this.teVersion.ToolTipController = this.toolTip;
            conditionValidationRule1.ConditionOperator = DevExpress.XtraEditors.DXErrorProvider.ConditionOperator.IsNotBlank;
            conditionValidationRule1.ErrorText = "Please specify database version.";
            this.validationProvider.SetValidationRule(this.teVersion, conditionValidationRule1);
            this.teVersion.EditValueChanged += new System.EventHandler(this.teVersion_EditValueChanged);
            // 
            // labelControl3
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl3, "");
            this.labelControl3.Location = new System.Drawing.Point(3, 53);
            this.labelControl3.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelControl3.Name = "labelControl3";
            this.labelControl3.Size = new System.Drawing.Size(47, 13);
            this.labelControl3.TabIndex = 8;
            this.labelControl3.Text = "DDL Files:";
            // 
            // lbDDLFiles
            // 
            this.helpTopicProvider.SetHelpFile(this.lbDDLFiles, "");
            this.helpTopicProvider.SetHelpTopic(this.lbDDLFiles, "");
            this.lbDDLFiles.Location = new System.Drawing.Point(78, 51);
            this.lbDDLFiles.Name = "lbDDLFiles";
            this.lbDDLFiles.SelectionMode = System.Windows.Forms.SelectionMode.MultiSimple;
            this.lbDDLFiles.Size = new System.Drawing.Size(175, 70);
            this.lbDDLFiles.TabIndex = 9;
            this.lbDDLFiles.ToolTip = "You have to specify at least one file with DDL";
            this.lbDDLFiles.ToolTipController = this.toolTip;
            this.lbDDLFiles.ToolTipIconType = DevExpress.Utils.ToolTipIconType.Application;
            this.lbDDLFiles.ToolTipTitle = "Validation Error";
            this.lbDDLFiles.Validating += new global::System.ComponentModel.CancelEventHandler(this.lbDDLFiles_Validating);
            // 
            // btnAddFile
            // 
            this.helpTopicProvider.SetHelpFile(this.btnAddFile, "");
            this.helpTopicProvider.SetHelpTopic(this.btnAddFile, "");
            this.btnAddFile.Location = new System.Drawing.Point(78, 125);
            this.btnAddFile.Name = "btnAddFile";
            this.btnAddFile.Size = new System.Drawing.Size(75, 23);
            this.btnAddFile.TabIndex = 10;
            this.btnAddFile.Text = "Add";
            this.btnAddFile.Click += new global::System.EventHandler(this.btnAddFile_Click);
            // 
            // btnRemove
            // 
            this.helpTopicProvider.SetHelpFile(this.btnRemove, "");
            this.helpTopicProvider.SetHelpTopic(this.btnRemove, "");
            this.btnRemove.Location = new System.Drawing.Point(159, 125);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(75, 23);
            this.btnRemove.TabIndex = 11;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new global::System.EventHandler(this.btnRemove_Click);
            // 
            // validationProvider
            // 
            this.validationProvider.ValidationMode = DevExpress.XtraEditors.DXErrorProvider.ValidationMode.Manual;
            // 
            // SingleDDLConnectionControl
            // 
            this.Appearance.BackColor = global::System.Drawing.SystemColors.Control;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new global::System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = global::System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.btnAddFile);
            this.Controls.Add(this.lbDDLFiles);
            this.Controls.Add(this.labelControl3);
            this.Controls.Add(this.teVersion);
            this.Controls.Add(this.labelControl2);
            this.Controls.Add(this.cbProviderType);
            this.Controls.Add(this.labelControl1);
            this.Controls.Add(this.teDatabaseName);
            this.Controls.Add(this.labelControl7);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.MaximumSize = new System.Drawing.Size(269, 174);
            this.Name = "SingleDDLConnectionControl";
            this.Size = new Size(269, 160);
            ((System.ComponentModel.ISupportInitialize)(this.teDatabaseName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProviderType.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.teVersion.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lbDDLFiles)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.validationProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
