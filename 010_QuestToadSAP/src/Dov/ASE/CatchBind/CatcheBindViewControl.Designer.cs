namespace Quest.Toad.SAP.Dov.ASE.CatchBind {
    partial class CatcheBindViewControl {
        /// <summary> 
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 组件设计器生成的代码

        /// <summary> 
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.dbCombo = new Quest.Toad.SAP.Doe.Base.Controls.TrlListComboBox();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.btnUnbind = new DevExpress.XtraEditors.SimpleButton();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.mainGrid = new Quest.Toad.Grid.ToadGridControl();
            this.rightPC = new DevExpress.XtraEditors.PanelControl();
            this.btnProperty = new DevExpress.XtraEditors.SimpleButton();
            this.btnBind = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.panelControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rightPC)).BeginInit();
            this.rightPC.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.dbCombo);
            this.groupControl1.Controls.Add(this.labelControl1);
            this.groupControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.groupControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.groupControl1, "");
            this.groupControl1.Location = new System.Drawing.Point(0, 0);
            this.groupControl1.Name = "groupControl1";
            this.groupControl1.Size = new System.Drawing.Size(720, 58);
            this.groupControl1.TabIndex = 1;
            // 
            // dbCombo
            // 
            this.dbCombo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.dbCombo, "");
            this.helpTopicProvider.SetHelpTopic(this.dbCombo, "");
            this.dbCombo.Location = new System.Drawing.Point(145, 29);
            this.dbCombo.Name = "dbCombo";
            this.dbCombo.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dbCombo.Size = new System.Drawing.Size(477, 20);
            this.dbCombo.TabIndex = 23;
            this.dbCombo.Trl = null;
            this.dbCombo.SelectedIndexChanged += new System.EventHandler(this.dbCombo_SelectedIndexChanged);
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(17, 32);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(122, 13);
            this.labelControl1.TabIndex = 0;
            this.labelControl1.Text = "Show object bindings for:";
            // 
            // btnUnbind
            // 
            this.btnUnbind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.btnUnbind, "");
            this.helpTopicProvider.SetHelpTopic(this.btnUnbind, "");
            this.btnUnbind.Location = new System.Drawing.Point(6, 75);
            this.btnUnbind.Name = "btnUnbind";
            this.btnUnbind.Size = new System.Drawing.Size(75, 23);
            this.btnUnbind.TabIndex = 2;
            this.btnUnbind.Text = "Unbind";
            this.btnUnbind.Click += new System.EventHandler(this.btnUnbind_Click);
            // 
            // panelControl1
            // 
            this.panelControl1.Controls.Add(this.mainGrid);
            this.panelControl1.Controls.Add(this.rightPC);
            this.panelControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.panelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.panelControl1, "");
            this.panelControl1.Location = new System.Drawing.Point(0, 58);
            this.panelControl1.Name = "panelControl1";
            this.panelControl1.Size = new System.Drawing.Size(720, 535);
            this.panelControl1.TabIndex = 2;
            // 
            // mainGrid
            // 
            this.mainGrid.AllowCustomEditorsForNonFastTableDataSource = false;
            this.mainGrid.AllowSendToLocalStorage = true;
            this.mainGrid.AllowSendToVisualization = true;
            this.mainGrid.AllowTransformAndCleanse = true;
            this.mainGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.mainGrid.ConfirmationRowDeletion = true;
            this.mainGrid.Connection = null;
            this.mainGrid.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.mainGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.mainGrid, "");
            this.mainGrid.Location = new System.Drawing.Point(2, 2);
            this.mainGrid.Name = "mainGrid";
            this.mainGrid.ShowContextMenu = false;
            this.mainGrid.ShowNavigatorPanelEditButtons = true;
            this.mainGrid.Size = new System.Drawing.Size(620, 531);
            this.mainGrid.TabIndex = 4;
            this.mainGrid.UseEmbeddedNavigator = true;
            // 
            // rightPC
            // 
            this.rightPC.Controls.Add(this.btnProperty);
            this.rightPC.Controls.Add(this.btnUnbind);
            this.rightPC.Controls.Add(this.btnBind);
            this.rightPC.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpTopicProvider.SetHelpFile(this.rightPC, "");
            this.helpTopicProvider.SetHelpTopic(this.rightPC, "");
            this.rightPC.Location = new System.Drawing.Point(622, 2);
            this.rightPC.Name = "rightPC";
            this.rightPC.Size = new System.Drawing.Size(96, 531);
            this.rightPC.TabIndex = 3;
            // 
            // btnProperty
            // 
            this.btnProperty.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.btnProperty, "");
            this.helpTopicProvider.SetHelpTopic(this.btnProperty, "");
            this.btnProperty.Location = new System.Drawing.Point(6, 117);
            this.btnProperty.Name = "btnProperty";
            this.btnProperty.Size = new System.Drawing.Size(75, 23);
            this.btnProperty.TabIndex = 4;
            this.btnProperty.Text = "Properties";
            this.btnProperty.Visible = false;
            // 
            // btnBind
            // 
            this.btnBind.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.helpTopicProvider.SetHelpFile(this.btnBind, "");
            this.helpTopicProvider.SetHelpTopic(this.btnBind, "");
            this.btnBind.Location = new System.Drawing.Point(6, 34);
            this.btnBind.Name = "btnBind";
            this.btnBind.Size = new System.Drawing.Size(75, 23);
            this.btnBind.TabIndex = 3;
            this.btnBind.Text = "Bind";
            this.btnBind.Click += new System.EventHandler(this.btnBind_Click);
            // 
            // CatcheBindViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.groupControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "CatcheBindViewControl";
            this.Size = new System.Drawing.Size(720, 593);
            this.Load += new System.EventHandler(this.CatcheBindViewControl_Load);
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            this.groupControl1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dbCombo.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.panelControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rightPC)).EndInit();
            this.rightPC.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.GroupControl groupControl1;
        private DevExpress.XtraEditors.SimpleButton btnUnbind;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.PanelControl panelControl1;
        private DevExpress.XtraEditors.PanelControl rightPC;
        private Toad.Grid.ToadGridControl mainGrid;
        private Doe.Base.Controls.TrlListComboBox dbCombo;
        private DevExpress.XtraEditors.SimpleButton btnBind;
        private DevExpress.XtraEditors.SimpleButton btnProperty;

    }
}
