namespace Quest.Toad.SAP.SQLInspector
{
    partial class SQLMonitorSettings
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.buttonPanel = new Quest.Toad.Controls.ButtonPanelControl();
            this.filterGroup = new DevExpress.XtraEditors.GroupControl();
            this.ceExcludeCurrent = new DevExpress.XtraEditors.CheckEdit();
            this.seTop = new Quest.Toad.Controls.ToadSpinEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)(this.filterGroup)).BeginInit();
            this.filterGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceExcludeCurrent.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.seTop.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonPanel
            // 
            this.buttonPanel.ButtonDistance = 8;
            this.buttonPanel.ButtonMargin = 4;
            this.buttonPanel.ButtonOkExtendedSizeOn = false;
            this.buttonPanel.ButtonType = Quest.Toad.Controls.ButtonPanelType.OKCancelApply;
            this.buttonPanel.DefaultResult = System.Windows.Forms.DialogResult.None;
            this.buttonPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.buttonPanel.DrawSeparator = true;
            this.buttonPanel.Expanded = false;
            this.helpTopicProvider.SetHelpFile(this.buttonPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.buttonPanel, "");
            this.buttonPanel.Location = new System.Drawing.Point(0, 203);
            this.buttonPanel.Name = "buttonPanel";
            this.buttonPanel.Size = new System.Drawing.Size(569, 33);
            this.buttonPanel.TabIndex = 3;
            this.buttonPanel.OKButtonClick += new System.EventHandler(this.buttonPanel_OKButtonClick);
            this.buttonPanel.CancelButtonClick += new System.EventHandler(this.buttonPanel_CancelButtonClick);
            // 
            // filterGroup
            // 
            this.filterGroup.Controls.Add(this.ceExcludeCurrent);
            this.filterGroup.Controls.Add(this.seTop);
            this.filterGroup.Controls.Add(this.labelControl1);
            this.filterGroup.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.filterGroup, "");
            this.helpTopicProvider.SetHelpTopic(this.filterGroup, "");
            this.filterGroup.Location = new System.Drawing.Point(0, 0);
            this.filterGroup.Name = "filterGroup";
            this.filterGroup.Size = new System.Drawing.Size(569, 203);
            this.filterGroup.TabIndex = 4;
            this.filterGroup.Text = "Filter";
            // 
            // ceExcludeCurrent
            // 
            this.ceExcludeCurrent.EditValue = true;
            this.helpTopicProvider.SetHelpFile(this.ceExcludeCurrent, "");
            this.helpTopicProvider.SetHelpTopic(this.ceExcludeCurrent, "");
            this.ceExcludeCurrent.Location = new System.Drawing.Point(14, 52);
            this.ceExcludeCurrent.Name = "ceExcludeCurrent";
            this.ceExcludeCurrent.Properties.Caption = "Exclude SQL Monitor process";
            this.ceExcludeCurrent.Size = new System.Drawing.Size(200, 19);
            this.ceExcludeCurrent.TabIndex = 7;
            // 
            // seTop
            // 
            this.seTop.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.seTop.EditValue = new decimal(new int[] {
            500,
            0,
            0,
            0});
            this.helpTopicProvider.SetHelpFile(this.seTop, "");
            this.helpTopicProvider.SetHelpTopic(this.seTop, "");
            this.seTop.Location = new System.Drawing.Point(147, 30);
            this.seTop.Name = "seTop";
            this.seTop.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.seTop.Properties.IsFloatValue = false;
            this.seTop.Properties.Mask.EditMask = "\\d+";
            this.seTop.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.seTop.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.seTop.SelectAllOnFocus = true;
            this.seTop.Size = new System.Drawing.Size(408, 20);
            this.seTop.TabIndex = 6;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(16, 33);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(125, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Only select top N records:";
            // 
            // SQLMonitorSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.filterGroup);
            this.Controls.Add(this.buttonPanel);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SQLMonitorSettings";
            this.Size = new System.Drawing.Size(569, 236);
            ((System.ComponentModel.ISupportInitialize)(this.filterGroup)).EndInit();
            this.filterGroup.ResumeLayout(false);
            this.filterGroup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ceExcludeCurrent.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.seTop.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion

        private Quest.Toad.Controls.ButtonPanelControl buttonPanel;
        private DevExpress.XtraEditors.GroupControl filterGroup;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private Quest.Toad.Controls.ToadSpinEdit seTop;
        private DevExpress.XtraEditors.CheckEdit ceExcludeCurrent;
    }
}
