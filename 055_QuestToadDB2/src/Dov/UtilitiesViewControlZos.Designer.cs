namespace Quest.Toad.DB2.Dov
{
    partial class UtilitiesViewControlZos
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UtilitiesViewControlZos));
            this.splitContainerControl = new DevExpress.XtraEditors.SplitContainerControl();
            this.utilitiesGrid = new Quest.Toad.Grid.ToadGridControl();
            this.refreshPanel = new DevExpress.XtraEditors.PanelControl();
            this.checkEditRefreshInterval = new DevExpress.XtraEditors.CheckEdit();
            this.edtRefreshInterval = new Quest.Toad.Controls.ToadSpinEdit();
            this.lblRefreshTime = new DevExpress.XtraEditors.LabelControl();
            this.tabControlExtra = new DevExpress.XtraTab.XtraTabControl();
            this.tabOutput = new DevExpress.XtraTab.XtraTabPage();
            this.memoOutput = new DevExpress.XtraEditors.MemoEdit();
            this.refreshTimer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).BeginInit();
            this.splitContainerControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.refreshPanel)).BeginInit();
            this.refreshPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.checkEditRefreshInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRefreshInterval.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlExtra)).BeginInit();
            this.tabControlExtra.SuspendLayout();
            this.tabOutput.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.memoOutput.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainerControl
            // 
            resources.ApplyResources(this.splitContainerControl, "splitContainerControl");
            this.splitContainerControl.FixedPanel = DevExpress.XtraEditors.SplitFixedPanel.None;
            this.helpTopicProvider.SetHelpFile(this.splitContainerControl, "");
            this.helpTopicProvider.SetHelpTopic(this.splitContainerControl, "");
            this.splitContainerControl.Horizontal = false;
            this.splitContainerControl.Name = "splitContainerControl";
            this.splitContainerControl.Panel1.Controls.Add(this.utilitiesGrid);
            this.splitContainerControl.Panel1.Controls.Add(this.refreshPanel);
            resources.ApplyResources(this.splitContainerControl.Panel1, "splitContainerControl.Panel1");
            this.splitContainerControl.Panel2.Controls.Add(this.tabControlExtra);
            resources.ApplyResources(this.splitContainerControl.Panel2, "splitContainerControl.Panel2");
            this.splitContainerControl.SplitterPosition = 320;
            // 
            // utilitiesGrid
            // 
            this.utilitiesGrid.AllowCardView = false;
            this.utilitiesGrid.AllowDeleteRow = false;
            this.utilitiesGrid.AllowInsertRow = false;
            this.utilitiesGrid.AllowOpenInReportDesigner = true;
            resources.ApplyResources(this.utilitiesGrid, "utilitiesGrid");
            this.utilitiesGrid.AutoBestFit = Quest.Toad.Grid.SettingOverride.True;
            this.utilitiesGrid.AutoPopulateColumns = false;
            this.utilitiesGrid.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.utilitiesGrid.ColumnAutoWidth = false;
            this.utilitiesGrid.ConfirmationRowDeletion = true;
            this.utilitiesGrid.Connection = null;
            this.utilitiesGrid.Editable = false;
            this.helpTopicProvider.SetHelpFile(this.utilitiesGrid, "");
            this.helpTopicProvider.SetHelpTopic(this.utilitiesGrid, "");
            this.utilitiesGrid.Name = "utilitiesGrid";
            this.utilitiesGrid.ShowNavigatorPanelEditButtons = true;
            this.utilitiesGrid.UseEmbeddedNavigator = false;
            // 
            // refreshPanel
            // 
            resources.ApplyResources(this.refreshPanel, "refreshPanel");
            this.refreshPanel.Controls.Add(this.checkEditRefreshInterval);
            this.refreshPanel.Controls.Add(this.edtRefreshInterval);
            this.refreshPanel.Controls.Add(this.lblRefreshTime);
            this.helpTopicProvider.SetHelpFile(this.refreshPanel, "");
            this.helpTopicProvider.SetHelpTopic(this.refreshPanel, "");
            this.refreshPanel.Name = "refreshPanel";
            // 
            // checkEditRefreshInterval
            // 
            this.helpTopicProvider.SetHelpFile(this.checkEditRefreshInterval, "");
            this.helpTopicProvider.SetHelpTopic(this.checkEditRefreshInterval, "");
            resources.ApplyResources(this.checkEditRefreshInterval, "checkEditRefreshInterval");
            this.checkEditRefreshInterval.Name = "checkEditRefreshInterval";
            this.checkEditRefreshInterval.Properties.Caption = resources.GetString("checkEditRefreshInterval.Properties.Caption");
            // 
            // edtRefreshInterval
            // 
            resources.ApplyResources(this.edtRefreshInterval, "edtRefreshInterval");
            this.helpTopicProvider.SetHelpFile(this.edtRefreshInterval, "");
            this.helpTopicProvider.SetHelpTopic(this.edtRefreshInterval, "");
            this.edtRefreshInterval.Name = "edtRefreshInterval";
            this.edtRefreshInterval.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
            this.edtRefreshInterval.Properties.IsFloatValue = false;
            this.edtRefreshInterval.Properties.Mask.EditMask = resources.GetString("edtRefreshInterval.Properties.Mask.EditMask");
            this.edtRefreshInterval.Properties.Mask.MaskType = ((DevExpress.XtraEditors.Mask.MaskType)(resources.GetObject("edtRefreshInterval.Properties.Mask.MaskType")));
            this.edtRefreshInterval.EditValueChanged += new System.EventHandler(this.EdtRefreshIntervalEditValueChanged);
            // 
            // lblRefreshTime
            // 
            resources.ApplyResources(this.lblRefreshTime, "lblRefreshTime");
            this.helpTopicProvider.SetHelpFile(this.lblRefreshTime, "");
            this.helpTopicProvider.SetHelpTopic(this.lblRefreshTime, "");
            this.lblRefreshTime.Name = "lblRefreshTime";
            // 
            // tabControlExtra
            // 
            resources.ApplyResources(this.tabControlExtra, "tabControlExtra");
            this.helpTopicProvider.SetHelpFile(this.tabControlExtra, "");
            this.helpTopicProvider.SetHelpTopic(this.tabControlExtra, "");
            this.tabControlExtra.Name = "tabControlExtra";
            this.tabControlExtra.SelectedTabPage = this.tabOutput;
            this.tabControlExtra.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tabOutput});
            // 
            // tabOutput
            // 
            this.tabOutput.Controls.Add(this.memoOutput);
            this.helpTopicProvider.SetHelpFile(this.tabOutput, "");
            this.helpTopicProvider.SetHelpTopic(this.tabOutput, "");
            resources.ApplyResources(this.tabOutput, "tabOutput");
            this.tabOutput.Name = "tabOutput";
            // 
            // memoOutput
            // 
            resources.ApplyResources(this.memoOutput, "memoOutput");
            this.helpTopicProvider.SetHelpFile(this.memoOutput, "");
            this.helpTopicProvider.SetHelpTopic(this.memoOutput, "");
            this.memoOutput.Name = "memoOutput";
            this.memoOutput.Properties.ReadOnly = true;
            // 
            // refreshTimer
            // 
            this.refreshTimer.Interval = 1000;
            this.refreshTimer.Tick += new System.EventHandler(this.RefreshTimerTick);
            // 
            // UtilitiesViewControlZos
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoValidate = System.Windows.Forms.AutoValidate.Disable;
            this.Controls.Add(this.splitContainerControl);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "UtilitiesViewControlZos";
            resources.ApplyResources(this, "$this");
            this.VisibleChanged += new System.EventHandler(this.UtilitiesViewControlVisibleChanged);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerControl)).EndInit();
            this.splitContainerControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.refreshPanel)).EndInit();
            this.refreshPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.checkEditRefreshInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRefreshInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tabControlExtra)).EndInit();
            this.tabControlExtra.ResumeLayout(false);
            this.tabOutput.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.memoOutput.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.SplitContainerControl splitContainerControl;
        private DevExpress.XtraTab.XtraTabControl tabControlExtra;
        private DevExpress.XtraTab.XtraTabPage tabOutput;
        private DevExpress.XtraEditors.MemoEdit memoOutput;
        private Quest.Toad.Grid.ToadGridControl utilitiesGrid;
        private DevExpress.XtraEditors.PanelControl refreshPanel;
        private DevExpress.XtraEditors.LabelControl lblRefreshTime;
        private System.Windows.Forms.Timer refreshTimer;
        private Quest.Toad.Controls.ToadSpinEdit edtRefreshInterval;
        private DevExpress.XtraEditors.CheckEdit checkEditRefreshInterval;
    }
}
