namespace Quest.Toad.SAP.Doe.ASE.ScheduleJob
{
    partial class JobHistroyReport
    {
        private System.ComponentModel.IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.groupTop = new DevExpress.XtraEditors.GroupControl();
            this.cbRange = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtEndDate = new DevExpress.XtraEditors.DateEdit();
            this.txtBeginDate = new DevExpress.XtraEditors.DateEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lbTimeRange = new DevExpress.XtraEditors.LabelControl();
            this.btnSubmit = new DevExpress.XtraEditors.SimpleButton();
            this.gridList = new Quest.Toad.Grid.ToadGridControl();
            this.toadGridControl1 = new Quest.Toad.Grid.ToadGridControl();

            ((System.ComponentModel.ISupportInitialize)(this.groupTop)).BeginInit();
            this.groupTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbRange.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndDate.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBeginDate.Properties.VistaTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBeginDate.Properties)).BeginInit();

            this.SuspendLayout();
            // 
            // groupTop
            // 
            this.groupTop.Controls.Add(this.cbRange);
            this.groupTop.Controls.Add(this.txtEndDate);
            this.groupTop.Controls.Add(this.txtBeginDate);
            this.groupTop.Controls.Add(this.labelControl1);
            this.groupTop.Controls.Add(this.lbTimeRange);
            this.groupTop.Controls.Add(this.btnSubmit);
            this.groupTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.groupTop, "");
            this.helpTopicProvider.SetHelpTopic(this.groupTop, "");
            this.groupTop.Location = new System.Drawing.Point(0, 0);
            this.groupTop.Name = "groupTop";
            this.groupTop.Size = new System.Drawing.Size(698, 58);
            this.groupTop.TabIndex = 0;
            this.groupTop.Text = "Parameter";
            // 
            // cbRange
            // 
            this.cbRange.EditValue = "Last 24hrs";
            this.helpTopicProvider.SetHelpFile(this.cbRange, "");
            this.helpTopicProvider.SetHelpTopic(this.cbRange, "");
            this.cbRange.Location = new System.Drawing.Point(391, 32);
            this.cbRange.Name = "cbRange";
            this.cbRange.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cbRange.Properties.Items.AddRange(new object[] {
            "Last 24hrs",
            "Last Week",
            "Last Month"});
            this.cbRange.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cbRange.Properties.EditValueChanged += new System.EventHandler(this.comboBoxEditEveryIntervalUnit_Properties_EditValueChanged);
            this.cbRange.Size = new System.Drawing.Size(92, 20);
            this.cbRange.TabIndex = 5;
            this.cbRange.ToolTip = "Last Day";
            // 
            // txtEndDate
            // 
            this.txtEndDate.EditValue = null;
            this.helpTopicProvider.SetHelpFile(this.txtEndDate, "");
            this.helpTopicProvider.SetHelpTopic(this.txtEndDate, "");
            this.txtEndDate.Location = new System.Drawing.Point(255, 32);
            this.txtEndDate.Name = "txtEndDate";
            this.txtEndDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.txtEndDate.Properties.DisplayFormat.FormatString = "G";
            this.txtEndDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.txtEndDate.Properties.EditFormat.FormatString = "G";
            this.txtEndDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.txtEndDate.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.txtEndDate.Properties.VistaEditTime = DevExpress.Utils.DefaultBoolean.True;
            this.txtEndDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtEndDate.Size = new System.Drawing.Size(130, 20);
            this.txtEndDate.TabIndex = 4;
            this.txtEndDate.EditValueChanged += new System.EventHandler(this.txtEndDate_EditValueChanged);
            // 
            // txtBeginDate
            // 
            this.txtBeginDate.EditValue = null;
            this.helpTopicProvider.SetHelpFile(this.txtBeginDate, "");
            this.helpTopicProvider.SetHelpTopic(this.txtBeginDate, "");
            this.txtBeginDate.Location = new System.Drawing.Point(83, 33);
            this.txtBeginDate.Name = "txtBeginDate";
            this.txtBeginDate.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.txtBeginDate.Properties.DisplayFormat.FormatString = "G";
            this.txtBeginDate.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.txtBeginDate.Properties.EditFormat.FormatString = "G";
            this.txtBeginDate.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.DateTime;
            this.txtBeginDate.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.True;
            this.txtBeginDate.Properties.VistaEditTime = DevExpress.Utils.DefaultBoolean.True;
            this.txtBeginDate.Properties.VistaTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.txtBeginDate.Size = new System.Drawing.Size(152, 20);
            this.txtBeginDate.TabIndex = 3;
            // 
            // labelControl1
            // 
            this.helpTopicProvider.SetHelpFile(this.labelControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.labelControl1, "");
            this.labelControl1.Location = new System.Drawing.Point(241, 36);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(8, 13);
            this.labelControl1.TabIndex = 1;
            this.labelControl1.Text = "--";
            // 
            // lbTimeRange
            // 
            this.helpTopicProvider.SetHelpFile(this.lbTimeRange, "");
            this.helpTopicProvider.SetHelpTopic(this.lbTimeRange, "");
            this.lbTimeRange.Location = new System.Drawing.Point(16, 36);
            this.lbTimeRange.Name = "lbTimeRange";
            this.lbTimeRange.Size = new System.Drawing.Size(61, 13);
            this.lbTimeRange.TabIndex = 0;
            this.lbTimeRange.Text = "Date Range:";
            this.lbTimeRange.Click += new System.EventHandler(this.lbTimeRange_Click);
            // 
            // btnSubmit
            // 
            this.helpTopicProvider.SetHelpFile(this.btnSubmit, "");
            this.helpTopicProvider.SetHelpTopic(this.btnSubmit, "");
            this.btnSubmit.Location = new System.Drawing.Point(489, 30);
            this.btnSubmit.Name = "btnSubmit";
            this.btnSubmit.Size = new System.Drawing.Size(75, 23);
            this.btnSubmit.TabIndex = 2;
            this.btnSubmit.Text = "Submit";
            this.btnSubmit.Click += new System.EventHandler(this.btnSubmit_Click);
            // 
            // gridList
            // 
            this.gridList.AllowSendToLocalStorage = true;
            this.gridList.AllowSendToVisualization = true;
            this.gridList.AllowTransformAndCleanse = true;
            this.gridList.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.gridList.ConfirmationRowDeletion = true;
            this.gridList.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.gridList, "");
            this.helpTopicProvider.SetHelpTopic(this.gridList, "");
            this.gridList.Location = new System.Drawing.Point(0, 58);
            this.gridList.Name = "gridList";
            this.gridList.ShowContextMenu = false;
            this.gridList.ShowNavigatorPanelEditButtons = true;
            this.gridList.Size = new System.Drawing.Size(698, 427);
            this.gridList.TabIndex = 1;
            this.gridList.UseEmbeddedNavigator = true;
            // 
            // toadGridControl1
            // 
            this.toadGridControl1.AllowSendToLocalStorage = true;
            this.toadGridControl1.AllowSendToVisualization = true;
            this.toadGridControl1.AllowTransformAndCleanse = true;
            this.toadGridControl1.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.toadGridControl1.ConfirmationRowDeletion = true;
            this.toadGridControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.toadGridControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.toadGridControl1, "");
            this.toadGridControl1.Location = new System.Drawing.Point(0, 58);
            this.toadGridControl1.Name = "toadGridControl1";
            this.toadGridControl1.ShowContextMenu = false;
            this.toadGridControl1.ShowNavigatorPanelEditButtons = true;
            this.toadGridControl1.Size = new System.Drawing.Size(698, 427);
            this.toadGridControl1.TabIndex = 1;
            this.toadGridControl1.UseEmbeddedNavigator = true;
            // 
            // JobHistroyReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gridList);
            this.Controls.Add(this.groupTop);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "JobHistroyReport";
            this.Size = new System.Drawing.Size(698, 485);

            ((System.ComponentModel.ISupportInitialize)(this.groupTop)).EndInit();
            this.groupTop.ResumeLayout(false);
            this.groupTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbRange.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndDate.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtEndDate.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBeginDate.Properties.VistaTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtBeginDate.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraEditors.GroupControl groupTop;
        private DevExpress.XtraEditors.SimpleButton btnSubmit;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraEditors.LabelControl lbTimeRange;
        private DevExpress.XtraEditors.DateEdit txtEndDate;
        private DevExpress.XtraEditors.DateEdit txtBeginDate;
        private DevExpress.XtraEditors.ComboBoxEdit cbRange;
        private Quest.Toad.Grid.ToadGridControl toadGridControl1;
        private Quest.Toad.Grid.ToadGridControl gridList;
        #endregion
    }
}
