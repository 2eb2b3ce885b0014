namespace Quest.Toad.DB2
{
    partial class SingleRegisteredConnectionControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.labelControl2 = new DevExpress.XtraEditors.LabelControl();
            this.labelInstance = new DevExpress.XtraEditors.LabelControl();
            this.cbePartition = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelComment = new DevExpress.XtraEditors.LabelControl();
            this.labelSystem = new DevExpress.XtraEditors.LabelControl();
            this.labelDatabaseName = new DevExpress.XtraEditors.LabelControl();
            this.lcComment = new DevExpress.XtraEditors.LabelControl();
            this.lcSystem = new DevExpress.XtraEditors.LabelControl();
            this.lcInstance = new DevExpress.XtraEditors.LabelControl();
            this.lcDatabaseName = new DevExpress.XtraEditors.LabelControl();
            this.lcCatalogNode = new DevExpress.XtraEditors.LabelControl();
            this.labelCatalogNode = new DevExpress.XtraEditors.LabelControl();
            this.pcConnectionComboBox = new DevExpress.XtraEditors.PanelControl();
            this.pcPartition = new DevExpress.XtraEditors.PanelControl();
            this.pcConnectionInfo = new DevExpress.XtraEditors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.cbePartition.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcConnectionComboBox)).BeginInit();
            this.pcConnectionComboBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcPartition)).BeginInit();
            this.pcPartition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcConnectionInfo)).BeginInit();
            this.pcConnectionInfo.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(3, 10);
            this.labelControl1.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(70, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Registered as:";
            // 
            // labelControl2
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl2, "");
            this.labelControl2.Location = new System.Drawing.Point(3, 6);
            this.labelControl2.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelControl2.Name = "labelControl2";
            this.labelControl2.Size = new System.Drawing.Size(60, 13);
            this.labelControl2.TabIndex = 0;
            this.labelControl2.Text = "DB Partition:";
            // 
            // labelInstance
            // 
            this.helpTopicProvider.SetHelpFile(this.labelInstance, "");
            this.helpTopicProvider.SetHelpTopic(this.labelInstance, "");
            this.labelInstance.Location = new System.Drawing.Point(3, 54);
            this.labelInstance.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelInstance.Name = "labelInstance";
            this.labelInstance.Size = new System.Drawing.Size(46, 13);
            this.labelInstance.TabIndex = 0;
            this.labelInstance.Text = "Instance:";
            // 
            // cbePartition
            // 
            this.cbePartition.EditValue = new decimal(new int[] {
            0,
            0,
            0,
            0});
            this.cbePartition.Enabled = false;
            this.helpTopicProvider.SetHelpFile(this.cbePartition, "");
            this.helpTopicProvider.SetHelpTopic(this.cbePartition, "");
            this.cbePartition.Location = new System.Drawing.Point(103, 3);
            this.cbePartition.Name = "cbePartition";
            this.cbePartition.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbePartition.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbePartition.Size = new System.Drawing.Size(163, 20);
            this.cbePartition.TabIndex = 1;
            // 
            // labelComment
            // 
            this.helpTopicProvider.SetHelpFile(this.labelComment, "");
            this.helpTopicProvider.SetHelpTopic(this.labelComment, "");
            this.labelComment.Location = new System.Drawing.Point(3, 102);
            this.labelComment.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelComment.Name = "labelComment";
            this.labelComment.Size = new System.Drawing.Size(49, 13);
            this.labelComment.TabIndex = 1;
            this.labelComment.Text = "Comment:";
            // 
            // labelSystem
            // 
            this.helpTopicProvider.SetHelpFile(this.labelSystem, "");
            this.helpTopicProvider.SetHelpTopic(this.labelSystem, "");
            this.labelSystem.Location = new System.Drawing.Point(3, 78);
            this.labelSystem.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelSystem.Name = "labelSystem";
            this.labelSystem.Size = new System.Drawing.Size(39, 13);
            this.labelSystem.TabIndex = 1;
            this.labelSystem.Text = "System:";
            // 
            // labelDatabaseName
            // 
            this.helpTopicProvider.SetHelpFile(this.labelDatabaseName, "");
            this.helpTopicProvider.SetHelpTopic(this.labelDatabaseName, "");
            this.labelDatabaseName.Location = new System.Drawing.Point(3, 30);
            this.labelDatabaseName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelDatabaseName.Name = "labelDatabaseName";
            this.labelDatabaseName.Size = new System.Drawing.Size(79, 13);
            this.labelDatabaseName.TabIndex = 1;
            this.labelDatabaseName.Text = "Database name:";
            // 
            // lcComment
            // 
            this.helpTopicProvider.SetHelpFile(this.lcComment, "");
            this.helpTopicProvider.SetHelpTopic(this.lcComment, "");
            this.lcComment.Location = new System.Drawing.Point(103, 102);
            this.lcComment.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lcComment.Name = "lcComment";
            this.lcComment.Size = new System.Drawing.Size(0, 13);
            this.lcComment.TabIndex = 1;
            // 
            // lcSystem
            // 
            this.helpTopicProvider.SetHelpFile(this.lcSystem, "");
            this.helpTopicProvider.SetHelpTopic(this.lcSystem, "");
            this.lcSystem.Location = new System.Drawing.Point(103, 78);
            this.lcSystem.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lcSystem.Name = "lcSystem";
            this.lcSystem.Size = new System.Drawing.Size(0, 13);
            this.lcSystem.TabIndex = 1;
            // 
            // lcInstance
            // 
            this.helpTopicProvider.SetHelpFile(this.lcInstance, "");
            this.helpTopicProvider.SetHelpTopic(this.lcInstance, "");
            this.lcInstance.Location = new System.Drawing.Point(103, 54);
            this.lcInstance.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lcInstance.Name = "lcInstance";
            this.lcInstance.Size = new System.Drawing.Size(0, 13);
            this.lcInstance.TabIndex = 1;
            // 
            // lcDatabaseName
            // 
            this.helpTopicProvider.SetHelpFile(this.lcDatabaseName, "");
            this.helpTopicProvider.SetHelpTopic(this.lcDatabaseName, "");
            this.lcDatabaseName.Location = new System.Drawing.Point(103, 30);
            this.lcDatabaseName.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lcDatabaseName.Name = "lcDatabaseName";
            this.lcDatabaseName.Size = new System.Drawing.Size(0, 13);
            this.lcDatabaseName.TabIndex = 1;
            // 
            // lcCatalogNode
            // 
            this.helpTopicProvider.SetHelpFile(this.lcCatalogNode, "");
            this.helpTopicProvider.SetHelpTopic(this.lcCatalogNode, "");
            this.lcCatalogNode.Location = new System.Drawing.Point(103, 6);
            this.lcCatalogNode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.lcCatalogNode.Name = "lcCatalogNode";
            this.lcCatalogNode.Size = new System.Drawing.Size(0, 13);
            this.lcCatalogNode.TabIndex = 1;
            // 
            // labelCatalogNode
            // 
            this.helpTopicProvider.SetHelpFile(this.labelCatalogNode, "");
            this.helpTopicProvider.SetHelpTopic(this.labelCatalogNode, "");
            this.labelCatalogNode.Location = new System.Drawing.Point(3, 6);
            this.labelCatalogNode.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.labelCatalogNode.Name = "labelCatalogNode";
            this.labelCatalogNode.Size = new System.Drawing.Size(68, 13);
            this.labelCatalogNode.TabIndex = 1;
            this.labelCatalogNode.Text = "Catalog node:";
            // 
            // pcConnectionComboBox
            // 
            this.pcConnectionComboBox.AutoSize = true;
            this.pcConnectionComboBox.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcConnectionComboBox.Controls.Add(this.labelControl1);
            this.pcConnectionComboBox.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.pcConnectionComboBox, "");
            this.helpTopicProvider.SetHelpTopic(this.pcConnectionComboBox, "");
            this.pcConnectionComboBox.Location = new System.Drawing.Point(0, 0);
            this.pcConnectionComboBox.Margin = new System.Windows.Forms.Padding(0);
            this.pcConnectionComboBox.Name = "pcConnectionComboBox";
            this.pcConnectionComboBox.Size = new System.Drawing.Size(269, 27);
            this.pcConnectionComboBox.TabIndex = 2;
            this.pcConnectionComboBox.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // pcPartition
            // 
            this.pcPartition.AutoSize = true;
            this.pcPartition.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcPartition.Controls.Add(this.labelControl2);
            this.pcPartition.Controls.Add(this.cbePartition);
            this.pcPartition.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.pcPartition, "");
            this.helpTopicProvider.SetHelpTopic(this.pcPartition, "");
            this.pcPartition.Location = new System.Drawing.Point(0, 27);
            this.pcPartition.Margin = new System.Windows.Forms.Padding(0);
            this.pcPartition.Name = "pcPartition";
            this.pcPartition.Size = new System.Drawing.Size(269, 26);
            this.pcPartition.TabIndex = 3;
            this.pcPartition.Visible = false;
            this.pcPartition.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // pcConnectionInfo
            // 
            this.pcConnectionInfo.AutoSize = true;
            this.pcConnectionInfo.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pcConnectionInfo.Controls.Add(this.labelCatalogNode);
            this.pcConnectionInfo.Controls.Add(this.lcCatalogNode);
            this.pcConnectionInfo.Controls.Add(this.labelInstance);
            this.pcConnectionInfo.Controls.Add(this.labelComment);
            this.pcConnectionInfo.Controls.Add(this.lcDatabaseName);
            this.pcConnectionInfo.Controls.Add(this.labelSystem);
            this.pcConnectionInfo.Controls.Add(this.lcInstance);
            this.pcConnectionInfo.Controls.Add(this.labelDatabaseName);
            this.pcConnectionInfo.Controls.Add(this.lcSystem);
            this.pcConnectionInfo.Controls.Add(this.lcComment);
            this.pcConnectionInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.pcConnectionInfo, "");
            this.helpTopicProvider.SetHelpTopic(this.pcConnectionInfo, "");
            this.pcConnectionInfo.Location = new System.Drawing.Point(0, 53);
            this.pcConnectionInfo.Margin = new System.Windows.Forms.Padding(0);
            this.pcConnectionInfo.Name = "pcConnectionInfo";
            this.pcConnectionInfo.Size = new System.Drawing.Size(269, 119);
            this.pcConnectionInfo.TabIndex = 4;
            this.pcConnectionInfo.LookAndFeel.UseDefaultLookAndFeel = false;
            // 
            // SingleRegisteredConnectionControl
            // 
            this.Appearance.BackColor = System.Drawing.SystemColors.Control;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.Controls.Add(this.pcConnectionInfo);
            this.Controls.Add(this.pcPartition);
            this.Controls.Add(this.pcConnectionComboBox);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximumSize = new System.Drawing.Size(269, 174);
            this.MinimumSize = new System.Drawing.Size(269, 152);
            this.Name = "SingleRegisteredConnectionControl";
            this.Size = new System.Drawing.Size(269, 174);
            ((System.ComponentModel.ISupportInitialize)(this.cbePartition.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcConnectionComboBox)).EndInit();
            this.pcConnectionComboBox.ResumeLayout(false);
            this.pcConnectionComboBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcPartition)).EndInit();
            this.pcPartition.ResumeLayout(false);
            this.pcPartition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pcConnectionInfo)).EndInit();
            this.pcConnectionInfo.ResumeLayout(false);
            this.pcConnectionInfo.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl labelControl2;
        private DevExpress.XtraEditors.LabelControl labelInstance;
        private DevExpress.XtraEditors.ComboBoxEdit cbePartition;
        private DevExpress.XtraEditors.LabelControl labelComment;
        private DevExpress.XtraEditors.LabelControl labelSystem;
        private DevExpress.XtraEditors.LabelControl labelDatabaseName;
        private DevExpress.XtraEditors.LabelControl labelCatalogNode;
        private DevExpress.XtraEditors.LabelControl lcComment;
        private DevExpress.XtraEditors.LabelControl lcSystem;
        private DevExpress.XtraEditors.LabelControl lcInstance;
        private DevExpress.XtraEditors.LabelControl lcDatabaseName;
        private DevExpress.XtraEditors.LabelControl lcCatalogNode;
        private DevExpress.XtraEditors.PanelControl pcConnectionComboBox;
        private DevExpress.XtraEditors.PanelControl pcPartition;
        private DevExpress.XtraEditors.PanelControl pcConnectionInfo;
    }
}
