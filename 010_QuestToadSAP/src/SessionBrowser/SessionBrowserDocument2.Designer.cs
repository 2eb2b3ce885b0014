namespace Quest.Toad.SAP.SessionBrowser
{
    partial class SessionBrowserDocument2
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private DevExpress.XtraTab.XtraTabControl sessionMonitorTabs;
        private DevExpress.XtraTab.XtraTabPage sessionTab;
        private DevExpress.XtraTab.XtraTabPage sqlTab;
        private NewSessionBrowserControl sessionControl;
        private DevExpress.XtraTab.XtraTabPage explainTab;
        private Quest.Toad.ExplainPlan.ExplainPlanControl explainPlanControl1;
        private DevExpress.XtraBars.Bar bar1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem1;
        private DevExpress.XtraBars.BarButtonItem barButtonItem2;
        private DevExpress.XtraBars.Bar bar3;
        private DevExpress.XtraBars.BarDockControl barDockControl1;
        private DevExpress.XtraBars.BarDockControl barDockControl2;
        private DevExpress.XtraBars.BarDockControl barDockControl3;
        private DevExpress.XtraBars.BarDockControl barDockControl4;
        private DevExpress.XtraBars.BarButtonItem btnSendtoEditor;
        private DevExpress.XtraBars.BarButtonItem btnSendToOptimizer;
        private NewSessionBrowserControlWithSQL sqlBrowserControl;
        private DevExpress.XtraTab.XtraTabPage waitsTab;
        private NewSessionBrowserControl waitBrowserControl;
        private DevExpress.XtraTab.XtraTabPage locksTab;
        private LocksBrowserControl locksBrowserControl;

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
            this.sessionMonitorTabs = new DevExpress.XtraTab.XtraTabControl();
            this.sessionTab = new DevExpress.XtraTab.XtraTabPage();
            this.sessionControl = new Quest.Toad.SAP.SessionBrowser.NewSessionBrowserControl();
            this.sqlTab = new DevExpress.XtraTab.XtraTabPage();
            this.sqlBrowserControl = new Quest.Toad.SAP.SessionBrowser.NewSessionBrowserControlWithSQL();
            this.waitsTab = new DevExpress.XtraTab.XtraTabPage();
            this.waitBrowserControl = new Quest.Toad.SAP.SessionBrowser.NewSessionBrowserControl();
            this.explainTab = new DevExpress.XtraTab.XtraTabPage();
            this.explainPlanControl1 = new Quest.Toad.ExplainPlan.ExplainPlanControl();
            this.bar1 = new DevExpress.XtraBars.Bar();
            this.barButtonItem1 = new DevExpress.XtraBars.BarButtonItem();
            this.barButtonItem2 = new DevExpress.XtraBars.BarButtonItem();
            this.bar3 = new DevExpress.XtraBars.Bar();
            this.barDockControl1 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl2 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl3 = new DevExpress.XtraBars.BarDockControl();
            this.barDockControl4 = new DevExpress.XtraBars.BarDockControl();
            this.btnSendtoEditor = new DevExpress.XtraBars.BarButtonItem();
            this.btnSendToOptimizer = new DevExpress.XtraBars.BarButtonItem();
            this.locksTab = new DevExpress.XtraTab.XtraTabPage();
            this.locksBrowserControl = new Quest.Toad.SAP.SessionBrowser.LocksBrowserControl();
            ((System.ComponentModel.ISupportInitialize)(this.sessionMonitorTabs)).BeginInit();
            this.sessionMonitorTabs.SuspendLayout();
            this.sessionTab.SuspendLayout();
            this.sqlTab.SuspendLayout();
            this.waitsTab.SuspendLayout();
            this.explainTab.SuspendLayout();
            this.locksTab.SuspendLayout();
            this.SuspendLayout();
            // 
            // sessionMonitorTabs
            // 
            this.sessionMonitorTabs.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages(this.sessionMonitorTabs, null);
            this.helpTopicProvider.SetHelpFile(this.sessionMonitorTabs, "");
            this.helpTopicProvider.SetHelpTopic(this.sessionMonitorTabs, "");
            this.sessionMonitorTabs.Location = new System.Drawing.Point(0, 24);
            this.sessionMonitorTabs.Name = "sessionMonitorTabs";
            this.sessionMonitorTabs.SelectedTabPage = this.sessionTab;
            this.sessionMonitorTabs.Size = new System.Drawing.Size(906, 533);
            this.sessionMonitorTabs.TabIndex = 4;
            this.sessionMonitorTabs.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.sessionTab,
            this.sqlTab,
            this.waitsTab,
            this.locksTab});
            // 
            // sessionTab
            // 
            this.sessionTab.Controls.Add(this.sessionControl);
            this.helpTopicProvider.SetHelpFile(this.sessionTab, "");
            this.helpTopicProvider.SetHelpTopic(this.sessionTab, "");
            this.sessionTab.Name = "sessionTab";
            this.sessionTab.Size = new System.Drawing.Size(900, 506);
            this.sessionTab.Text = "Sessions";
            // 
            // sessionControl
            // 
            this.sessionControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.sessionControl, "");
            this.helpTopicProvider.SetHelpTopic(this.sessionControl, "");
            this.sessionControl.Location = new System.Drawing.Point(0, 0);
            this.sessionControl.Name = "sessionControl";
            this.sessionControl.Size = new System.Drawing.Size(900, 506);
            this.sessionControl.TabIndex = 1;
            // 
            // sqlTab
            // 
            this.sqlTab.Controls.Add(this.sqlBrowserControl);
            this.helpTopicProvider.SetHelpFile(this.sqlTab, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlTab, "");
            this.sqlTab.Name = "sqlTab";
            this.sqlTab.Size = new System.Drawing.Size(900, 506);
            this.sqlTab.Text = "SQL";
            // 
            // sqlBrowserControl
            // 
            this.sqlBrowserControl.Connection = null;
            this.sqlBrowserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.sqlBrowserControl, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlBrowserControl, "");
            this.sqlBrowserControl.Location = new System.Drawing.Point(0, 0);
            this.sqlBrowserControl.Name = "sqlBrowserControl";
            this.sqlBrowserControl.Size = new System.Drawing.Size(900, 506);
            this.sqlBrowserControl.TabIndex = 1;
            // 
            // waitsTab
            // 
            this.waitsTab.Controls.Add(this.waitBrowserControl);
            this.helpTopicProvider.SetHelpFile(this.waitsTab, "");
            this.helpTopicProvider.SetHelpTopic(this.waitsTab, "");
            this.waitsTab.Name = "waitsTab";
            this.waitsTab.Size = new System.Drawing.Size(900, 506);
            this.waitsTab.Text = "Waits";
            // 
            // waitBrowserControl
            // 
            this.waitBrowserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.waitBrowserControl, "");
            this.helpTopicProvider.SetHelpTopic(this.waitBrowserControl, "");
            this.waitBrowserControl.Location = new System.Drawing.Point(0, 0);
            this.waitBrowserControl.Name = "waitBrowserControl";
            this.waitBrowserControl.Size = new System.Drawing.Size(900, 506);
            this.waitBrowserControl.TabIndex = 0;
            // 
            // explainTab
            // 
            this.explainTab.Controls.Add(this.explainPlanControl1);
            this.helpTopicProvider.SetHelpFile(this.explainTab, "");
            this.helpTopicProvider.SetHelpTopic(this.explainTab, "");
            this.explainTab.Name = "explainTab";
            this.explainTab.Size = new System.Drawing.Size(338, 391);
            // 
            // explainPlanControl1
            // 
            this.explainPlanControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.explainPlanControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.explainPlanControl1, "");
            this.explainPlanControl1.Location = new System.Drawing.Point(0, 0);
            this.explainPlanControl1.Name = "explainPlanControl1";
            this.explainPlanControl1.Size = new System.Drawing.Size(338, 391);
            this.explainPlanControl1.TabIndex = 0;
            // 
            // bar1
            // 
            this.bar1.BarName = "Tools";
            this.bar1.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Standalone;
            this.bar1.DockCol = 0;
            this.bar1.DockRow = 0;
            this.bar1.DockStyle = DevExpress.XtraBars.BarDockStyle.Standalone;
            this.bar1.FloatLocation = new System.Drawing.Point(709, 271);
            this.bar1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] {
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem1),
            new DevExpress.XtraBars.LinkPersistInfo(this.barButtonItem2)});
            this.bar1.OptionsBar.AllowQuickCustomization = false;
            this.bar1.OptionsBar.DisableClose = true;
            this.bar1.OptionsBar.DisableCustomization = true;
            this.bar1.OptionsBar.DrawDragBorder = false;
            this.bar1.OptionsBar.UseWholeRow = true;
            this.bar1.Text = "Tools";
            // 
            // barButtonItem1
            // 
            this.barButtonItem1.Caption = "Send to Editor";
            this.barButtonItem1.Id = 2;
            this.barButtonItem1.ImageIndex = 278;
            this.barButtonItem1.Name = "barButtonItem1";
            // 
            // barButtonItem2
            // 
            this.barButtonItem2.Caption = "Optimize SQL Statement";
            this.barButtonItem2.Id = 3;
            this.barButtonItem2.ImageIndex = 121;
            this.barButtonItem2.Name = "barButtonItem2";
            // 
            // bar3
            // 
            this.bar3.BarName = "Status bar";
            this.bar3.CanDockStyle = DevExpress.XtraBars.BarCanDockStyle.Bottom;
            this.bar3.DockCol = 0;
            this.bar3.DockRow = 0;
            this.bar3.DockStyle = DevExpress.XtraBars.BarDockStyle.Bottom;
            this.bar3.OptionsBar.AllowQuickCustomization = false;
            this.bar3.OptionsBar.DrawDragBorder = false;
            this.bar3.OptionsBar.UseWholeRow = true;
            this.bar3.Text = "Status bar";
            // 
            // barDockControl1
            // 
            this.barDockControl1.CausesValidation = false;
            this.barDockControl1.Dock = System.Windows.Forms.DockStyle.Top;
            this.helpTopicProvider.SetHelpFile(this.barDockControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControl1, "");
            this.barDockControl1.Location = new System.Drawing.Point(0, 24);
            this.barDockControl1.Size = new System.Drawing.Size(906, 0);
            // 
            // barDockControl2
            // 
            this.barDockControl2.CausesValidation = false;
            this.barDockControl2.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this.barDockControl2, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControl2, "");
            this.barDockControl2.Location = new System.Drawing.Point(0, 557);
            this.barDockControl2.Size = new System.Drawing.Size(906, 23);
            // 
            // barDockControl3
            // 
            this.barDockControl3.CausesValidation = false;
            this.barDockControl3.Dock = System.Windows.Forms.DockStyle.Left;
            this.helpTopicProvider.SetHelpFile(this.barDockControl3, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControl3, "");
            this.barDockControl3.Location = new System.Drawing.Point(0, 24);
            this.barDockControl3.Size = new System.Drawing.Size(0, 556);
            // 
            // barDockControl4
            // 
            this.barDockControl4.CausesValidation = false;
            this.barDockControl4.Dock = System.Windows.Forms.DockStyle.Right;
            this.helpTopicProvider.SetHelpFile(this.barDockControl4, "");
            this.helpTopicProvider.SetHelpTopic(this.barDockControl4, "");
            this.barDockControl4.Location = new System.Drawing.Point(906, 24);
            this.barDockControl4.Size = new System.Drawing.Size(0, 556);
            // 
            // btnSendtoEditor
            // 
            this.btnSendtoEditor.Caption = "barButtonItem1";
            this.btnSendtoEditor.Id = 0;
            this.btnSendtoEditor.Name = "btnSendtoEditor";
            // 
            // btnSendToOptimizer
            // 
            this.btnSendToOptimizer.Caption = "opt";
            this.btnSendToOptimizer.Id = 1;
            this.btnSendToOptimizer.Name = "btnSendToOptimizer";
            // 
            // locksTab
            // 
            this.locksTab.Controls.Add(this.locksBrowserControl);
            this.helpTopicProvider.SetHelpFile(this.locksTab, "");
            this.helpTopicProvider.SetHelpTopic(this.locksTab, "");
            this.locksTab.Name = "locksTab";
            this.locksTab.Size = new System.Drawing.Size(900, 506);
            this.locksTab.Text = "Locks";
            // 
            // locksBrowserControl
            // 
            this.locksBrowserControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.helpTopicProvider.SetHelpFile(this.locksBrowserControl, "");
            this.helpTopicProvider.SetHelpTopic(this.locksBrowserControl, "");
            this.locksBrowserControl.Location = new System.Drawing.Point(0, 0);
            this.locksBrowserControl.Name = "locksBrowserControl";
            this.locksBrowserControl.Size = new System.Drawing.Size(900, 506);
            this.locksBrowserControl.TabIndex = 0;
            // 
            // SessionBrowserDocument2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.sessionMonitorTabs);
            this.Controls.Add(this.barDockControl1);
            this.Controls.Add(this.barDockControl2);
            this.Controls.Add(this.barDockControl3);
            this.Controls.Add(this.barDockControl4);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "SessionBrowserDocument2";
            this.Size = new System.Drawing.Size(906, 580);
            this.Controls.SetChildIndex(this.barDockControl4, 0);
            this.Controls.SetChildIndex(this.barDockControl3, 0);
            this.Controls.SetChildIndex(this.barDockControl2, 0);
            this.Controls.SetChildIndex(this.barDockControl1, 0);
            this.Controls.SetChildIndex(this.sessionMonitorTabs, 0);
            ((System.ComponentModel.ISupportInitialize)(this.sessionMonitorTabs)).EndInit();
            this.sessionMonitorTabs.ResumeLayout(false);
            this.sessionTab.ResumeLayout(false);
            this.sqlTab.ResumeLayout(false);
            this.waitsTab.ResumeLayout(false);
            this.explainTab.ResumeLayout(false);
            this.locksTab.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
