namespace Quest.Toad.SAP.SessionBrowser
{
    partial class IQSessionBrowserDocument
    {
        /// <summary>
        /// 必需的設計工具變數。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清除任何使用中的資源。
        /// </summary>
        /// <param name="disposing">如果應該處置 Managed 資源則為 true，否則為 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 元件設計工具產生的程式碼

        /// <summary>
        /// 此為設計工具支援所需的方法 - 請勿使用程式碼編輯器修改
        /// 這個方法的內容。
        /// </summary>
        private void InitializeComponent()
        {
            this.xtraTabControl1 = new DevExpress.XtraTab.XtraTabControl();
            this.xtraTabPage_connectedUsers = new DevExpress.XtraTab.XtraTabPage();
            this.sqlFetchGridControl_connectedUsers = new Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl();
            this.xtraTabPage_tablePageUsage = new DevExpress.XtraTab.XtraTabPage();
            this.labelTablePageUsageError = new System.Windows.Forms.Label();
            this.sqlFetchGridControl_tablePageUsage = new Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl();
            this.xtraTabPage_tableLocks = new DevExpress.XtraTab.XtraTabPage();
            this.sqlFetchGridControl_tableLocks = new Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl();
            this.xtraTabPage_deadLocks = new DevExpress.XtraTab.XtraTabPage();
            this.sqlFetchGridControl_deadLocks = new Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl();
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).BeginInit();
            this.xtraTabControl1.SuspendLayout();
            this.xtraTabPage_connectedUsers.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_connectedUsers)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_connectedUsers.GridView)).BeginInit();
            this.xtraTabPage_tablePageUsage.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tablePageUsage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tablePageUsage.GridView)).BeginInit();
            this.xtraTabPage_tableLocks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tableLocks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tableLocks.GridView)).BeginInit();
            this.xtraTabPage_deadLocks.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_deadLocks)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_deadLocks.GridView)).BeginInit();
            this.SuspendLayout();
            // 
            // xtraTabControl1
            // 
            this.xtraTabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.globalImageListManager.SetGlobalImages(this.xtraTabControl1, null);
            this.helpTopicProvider.SetHelpFile(this.xtraTabControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabControl1, "");
            this.xtraTabControl1.Location = new System.Drawing.Point(0, 24);
            this.xtraTabControl1.Name = "xtraTabControl1";
            this.xtraTabControl1.SelectedTabPage = this.xtraTabPage_connectedUsers;
            this.xtraTabControl1.Size = new System.Drawing.Size(616, 461);
            this.xtraTabControl1.TabIndex = 4;
            this.xtraTabControl1.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtraTabPage_connectedUsers,
            this.xtraTabPage_tablePageUsage,
            this.xtraTabPage_tableLocks,
            this.xtraTabPage_deadLocks});
            // 
            // xtraTabPage_connectedUsers
            // 
            this.xtraTabPage_connectedUsers.Controls.Add(this.sqlFetchGridControl_connectedUsers);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_connectedUsers, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_connectedUsers, "");
            this.xtraTabPage_connectedUsers.Name = "xtraTabPage_connectedUsers";
            this.xtraTabPage_connectedUsers.Size = new System.Drawing.Size(610, 433);
            this.xtraTabPage_connectedUsers.Text = "Connected Users";
            // 
            // sqlFetchGridControl_connectedUsers
            // 
            this.sqlFetchGridControl_connectedUsers.ColumnInfoes = null;
            this.sqlFetchGridControl_connectedUsers.Connection = null;
            this.sqlFetchGridControl_connectedUsers.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlFetchGridControl_connectedUsers.GridView.GridControl = this.sqlFetchGridControl_connectedUsers;
            this.sqlFetchGridControl_connectedUsers.GridView.Name = "gridView";
            this.sqlFetchGridControl_connectedUsers.GridView.OptionsBehavior.ReadOnly = true;
            this.sqlFetchGridControl_connectedUsers.GridView.OptionsView.ShowGroupPanel = false;
            this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_connectedUsers, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_connectedUsers, "");
            this.sqlFetchGridControl_connectedUsers.Location = new System.Drawing.Point(0, 0);
            this.sqlFetchGridControl_connectedUsers.MainView = this.sqlFetchGridControl_connectedUsers.GridView;
            this.sqlFetchGridControl_connectedUsers.Name = "sqlFetchGridControl_connectedUsers";
            this.sqlFetchGridControl_connectedUsers.Parameters = null;
            this.sqlFetchGridControl_connectedUsers.Size = new System.Drawing.Size(610, 433);
            this.sqlFetchGridControl_connectedUsers.Sql = null;
            this.sqlFetchGridControl_connectedUsers.SqlScript = null;
            this.sqlFetchGridControl_connectedUsers.TabIndex = 0;
            this.sqlFetchGridControl_connectedUsers.Trl = null;
            this.sqlFetchGridControl_connectedUsers.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sqlFetchGridControl_connectedUsers.GridView});
            // 
            // xtraTabPage_tablePageUsage
            // 
            this.xtraTabPage_tablePageUsage.Controls.Add(this.labelTablePageUsageError);
            this.xtraTabPage_tablePageUsage.Controls.Add(this.sqlFetchGridControl_tablePageUsage);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_tablePageUsage, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_tablePageUsage, "");
            this.xtraTabPage_tablePageUsage.Name = "xtraTabPage_tablePageUsage";
            this.xtraTabPage_tablePageUsage.Size = new System.Drawing.Size(610, 433);
            this.xtraTabPage_tablePageUsage.Text = "Table Page Usage";
            // 
            // labelTablePageUsageError
            // 
            this.labelTablePageUsageError.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelTablePageUsageError.ForeColor = System.Drawing.Color.Red;
            this.globalImageListManager.SetGlobalImages(this.labelTablePageUsageError, null);
            this.helpTopicProvider.SetHelpFile(this.labelTablePageUsageError, "");
            this.helpTopicProvider.SetHelpTopic(this.labelTablePageUsageError, "");
            this.labelTablePageUsageError.Location = new System.Drawing.Point(58, 115);
            this.labelTablePageUsageError.Name = "labelTablePageUsageError";
            this.labelTablePageUsageError.Size = new System.Drawing.Size(485, 65);
            this.labelTablePageUsageError.TabIndex = 3;
            this.labelTablePageUsageError.Text = "The table page usage information could not be read from the database. This is not" +
    " allowed while more than one \"DBA\" is using the database.";
            this.labelTablePageUsageError.Visible = false;
            // 
            // sqlFetchGridControl_tablePageUsage
            // 
            this.sqlFetchGridControl_tablePageUsage.Connection = null;
            this.sqlFetchGridControl_tablePageUsage.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlFetchGridControl_tablePageUsage.GridView.GridControl = this.sqlFetchGridControl_tablePageUsage;
            this.sqlFetchGridControl_tablePageUsage.GridView.Name = "gridView";
            this.sqlFetchGridControl_tablePageUsage.GridView.OptionsBehavior.ReadOnly = true;
            this.sqlFetchGridControl_tablePageUsage.GridView.OptionsView.ShowGroupPanel = false;
            this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_tablePageUsage, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_tablePageUsage, "");
            this.sqlFetchGridControl_tablePageUsage.Location = new System.Drawing.Point(0, 0);
            this.sqlFetchGridControl_tablePageUsage.MainView = this.sqlFetchGridControl_tablePageUsage.GridView;
            this.sqlFetchGridControl_tablePageUsage.Name = "sqlFetchGridControl_tablePageUsage";
            this.sqlFetchGridControl_tablePageUsage.Parameters = null;
            this.sqlFetchGridControl_tablePageUsage.Size = new System.Drawing.Size(610, 433);
            this.sqlFetchGridControl_tablePageUsage.Sql = null;
            this.sqlFetchGridControl_tablePageUsage.SqlScript = null;
            this.sqlFetchGridControl_tablePageUsage.TabIndex = 1;
            this.sqlFetchGridControl_tablePageUsage.Trl = null;
            this.sqlFetchGridControl_tablePageUsage.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sqlFetchGridControl_tablePageUsage.GridView});
            // 
            // xtraTabPage_tableLocks
            // 
            this.xtraTabPage_tableLocks.Controls.Add(this.sqlFetchGridControl_tableLocks);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_tableLocks, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_tableLocks, "");
            this.xtraTabPage_tableLocks.Name = "xtraTabPage_tableLocks";
            this.xtraTabPage_tableLocks.Size = new System.Drawing.Size(610, 433);
            this.xtraTabPage_tableLocks.Text = "Table Locks";
            // 
            // sqlFetchGridControl_tableLocks
            // 
            this.sqlFetchGridControl_tableLocks.Connection = null;
            this.sqlFetchGridControl_tableLocks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlFetchGridControl_tableLocks.GridView.GridControl = this.sqlFetchGridControl_tableLocks;
            this.sqlFetchGridControl_tableLocks.GridView.Name = "gridView";
            this.sqlFetchGridControl_tableLocks.GridView.OptionsBehavior.ReadOnly = true;
            this.sqlFetchGridControl_tableLocks.GridView.OptionsView.ShowGroupPanel = false;
            this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_tableLocks, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_tableLocks, "");
            this.sqlFetchGridControl_tableLocks.Location = new System.Drawing.Point(0, 0);
            this.sqlFetchGridControl_tableLocks.MainView = this.sqlFetchGridControl_tableLocks.GridView;
            this.sqlFetchGridControl_tableLocks.Name = "sqlFetchGridControl_tableLocks";
            this.sqlFetchGridControl_tableLocks.Parameters = null;
            this.sqlFetchGridControl_tableLocks.Size = new System.Drawing.Size(610, 433);
            this.sqlFetchGridControl_tableLocks.Sql = null;
            this.sqlFetchGridControl_tableLocks.SqlScript = null;
            this.sqlFetchGridControl_tableLocks.TabIndex = 1;
            this.sqlFetchGridControl_tableLocks.Trl = null;
            this.sqlFetchGridControl_tableLocks.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sqlFetchGridControl_tableLocks.GridView});
            // 
            // xtraTabPage_deadLocks
            // 
            this.xtraTabPage_deadLocks.Controls.Add(this.sqlFetchGridControl_deadLocks);
            this.helpTopicProvider.SetHelpFile(this.xtraTabPage_deadLocks, "");
            this.helpTopicProvider.SetHelpTopic(this.xtraTabPage_deadLocks, "");
            this.xtraTabPage_deadLocks.Name = "xtraTabPage_deadLocks";
            this.xtraTabPage_deadLocks.Size = new System.Drawing.Size(610, 433);
            this.xtraTabPage_deadLocks.Text = "Deadlocks";
            // 
            // sqlFetchGridControl_deadLocks
            // 
            this.sqlFetchGridControl_deadLocks.ColumnInfoes = null;
            this.sqlFetchGridControl_deadLocks.Connection = null;
            this.sqlFetchGridControl_deadLocks.Dock = System.Windows.Forms.DockStyle.Fill;
            this.sqlFetchGridControl_deadLocks.GridView.GridControl = this.sqlFetchGridControl_deadLocks;
            this.sqlFetchGridControl_deadLocks.GridView.Name = "gridView";
            this.sqlFetchGridControl_deadLocks.GridView.OptionsBehavior.ReadOnly = true;
            this.sqlFetchGridControl_deadLocks.GridView.OptionsView.ShowGroupPanel = false;
            this.helpTopicProvider.SetHelpFile(this.sqlFetchGridControl_deadLocks, "");
            this.helpTopicProvider.SetHelpTopic(this.sqlFetchGridControl_deadLocks, "");
            this.sqlFetchGridControl_deadLocks.Location = new System.Drawing.Point(0, 0);
            this.sqlFetchGridControl_deadLocks.MainView = this.sqlFetchGridControl_deadLocks.GridView;
            this.sqlFetchGridControl_deadLocks.Name = "sqlFetchGridControl_deadLocks";
            this.sqlFetchGridControl_deadLocks.Parameters = null;
            this.sqlFetchGridControl_deadLocks.Size = new System.Drawing.Size(610, 433);
            this.sqlFetchGridControl_deadLocks.Sql = null;
            this.sqlFetchGridControl_deadLocks.SqlScript = null;
            this.sqlFetchGridControl_deadLocks.TabIndex = 2;
            this.sqlFetchGridControl_deadLocks.Trl = null;
            this.sqlFetchGridControl_deadLocks.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.sqlFetchGridControl_deadLocks.GridView});
            // 
            // IQSessionBrowserDocument
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.xtraTabControl1);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "IQSessionBrowserDocument";
            this.Controls.SetChildIndex(this.xtraTabControl1, 0);
            ((System.ComponentModel.ISupportInitialize)(this.xtraTabControl1)).EndInit();
            this.xtraTabControl1.ResumeLayout(false);
            this.xtraTabPage_connectedUsers.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_connectedUsers.GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_connectedUsers)).EndInit();
            this.xtraTabPage_tablePageUsage.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tablePageUsage.GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tablePageUsage)).EndInit();
            this.xtraTabPage_tableLocks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tableLocks.GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_tableLocks)).EndInit();
            this.xtraTabPage_deadLocks.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_deadLocks.GridView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sqlFetchGridControl_deadLocks)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraTab.XtraTabControl xtraTabControl1;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_tablePageUsage;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_connectedUsers;
        private Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl sqlFetchGridControl_tablePageUsage;
        private Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl sqlFetchGridControl_connectedUsers;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_tableLocks;
        private Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl sqlFetchGridControl_tableLocks;
        private DevExpress.XtraTab.XtraTabPage xtraTabPage_deadLocks;
        private Quest.Toad.SAP.Doe.Base.Controls.SqlFetchGridControl sqlFetchGridControl_deadLocks;
        private System.Windows.Forms.Label labelTablePageUsageError;
    }
}
