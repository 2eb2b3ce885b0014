namespace DorleRia.General.UI
{
    partial class ProgressWListCtrl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressWListCtrl));
            this.gcProgress = new DevExpress.XtraGrid.GridControl();
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcDirectionIco = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repItemIco = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.gcDirection = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcStatus = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repStatus = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.gcStatusText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gridView2 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcProgressPanel = new DevExpress.XtraEditors.GroupControl();
            this.pbError = new System.Windows.Forms.PictureBox();
            this.lblTimeInfo = new System.Windows.Forms.Label();
            this.lblOverall = new System.Windows.Forms.Label();
            this.progressBarControl1 = new DevExpress.XtraEditors.ProgressBarControl();
            this.pbState = new System.Windows.Forms.PictureBox();
            this.ilStates = new System.Windows.Forms.ImageList(this.components);
            this.xtcProgressState = new DevExpress.XtraTab.XtraTabControl();
            this.tpProgress = new DevExpress.XtraTab.XtraTabPage();
            this.tpIssues = new DevExpress.XtraTab.XtraTabPage();
            this.meWarnings = new DevExpress.XtraEditors.MemoEdit();
            this.tpConflicts = new DevExpress.XtraTab.XtraTabPage();
            this.gcConflicts = new DevExpress.XtraGrid.GridControl();
            this.gridView3 = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcMessageType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riImComboMessType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcMessageText = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemTextEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemTextEdit();
            this.gcObjectType = new DevExpress.XtraGrid.Columns.GridColumn();
            this.riImComboObjType = new DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox();
            this.gcObjectName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.repositoryItemPictureEdit1 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.repositoryItemProgressBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemProgressBar();
            this.repositoryItemPictureEdit2 = new DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit();
            this.lblWait = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pnlWait = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)(this.gcProgress)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemIco)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repStatus)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcProgressPanel)).BeginInit();
            this.gcProgressPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbError)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbState)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtcProgressState)).BeginInit();
            this.xtcProgressState.SuspendLayout();
            this.tpProgress.SuspendLayout();
            this.tpIssues.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.meWarnings.Properties)).BeginInit();
            this.tpConflicts.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcConflicts)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riImComboMessType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.riImComboObjType)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.pnlWait.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // gcProgress
            // 
            resources.ApplyResources(this.gcProgress, "gcProgress");
            this.gcProgress.MainView = this.gridView1;
            this.gcProgress.Name = "gcProgress";
            this.gcProgress.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repItemIco,
            this.repStatus,
            this.repositoryItemTextEdit1});
            this.gcProgress.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1,
            this.gridView2});
            // 
            // gridView1
            // 
            this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcDirectionIco,
            this.gcDirection,
            this.gcStatus,
            this.gcStatusText});
            this.gridView1.GridControl = this.gcProgress;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView1.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gridView1.OptionsBehavior.AutoUpdateTotalSummary = false;
            this.gridView1.OptionsBehavior.Editable = false;
            this.gridView1.OptionsCustomization.AllowColumnMoving = false;
            this.gridView1.OptionsCustomization.AllowColumnResizing = false;
            this.gridView1.OptionsCustomization.AllowFilter = false;
            this.gridView1.OptionsCustomization.AllowGroup = false;
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsNavigation.UseTabKey = false;
            this.gridView1.OptionsView.ShowDetailButtons = false;
            this.gridView1.OptionsView.ShowFilterPanelMode = DevExpress.XtraGrid.Views.Base.ShowFilterPanelMode.Never;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.OptionsView.ShowIndicator = false;
            this.gridView1.PreviewFieldName = "ErrorMessage";
            this.gridView1.CustomColumnDisplayText += new DevExpress.XtraGrid.Views.Base.CustomColumnDisplayTextEventHandler(this.gridView1_CustomColumnDisplayText);
            // 
            // gcDirectionIco
            // 
            this.gcDirectionIco.ColumnEdit = this.repItemIco;
            this.gcDirectionIco.FieldName = "DirectionIco";
            this.gcDirectionIco.Name = "gcDirectionIco";
            this.gcDirectionIco.OptionsColumn.AllowEdit = false;
            this.gcDirectionIco.OptionsColumn.AllowSize = false;
            this.gcDirectionIco.OptionsColumn.FixedWidth = true;
            this.gcDirectionIco.OptionsColumn.ShowCaption = false;
            resources.ApplyResources(this.gcDirectionIco, "gcDirectionIco");
            // 
            // repItemIco
            // 
            this.repItemIco.Name = "repItemIco";
            resources.ApplyResources(this.repItemIco, "repItemIco");
            // 
            // gcDirection
            // 
            resources.ApplyResources(this.gcDirection, "gcDirection");
            this.gcDirection.FieldName = "Step";
            this.gcDirection.Name = "gcDirection";
            // 
            // gcStatus
            // 
            resources.ApplyResources(this.gcStatus, "gcStatus");
            this.gcStatus.ColumnEdit = this.repStatus;
            this.gcStatus.FieldName = "Status";
            this.gcStatus.Name = "gcStatus";
            // 
            // repStatus
            // 
            this.repStatus.Name = "repStatus";
            this.repStatus.PercentView = false;
            this.repStatus.ShowTitle = true;
            // 
            // gcStatusText
            // 
            resources.ApplyResources(this.gcStatusText, "gcStatusText");
            this.gcStatusText.ColumnEdit = this.repositoryItemTextEdit1;
            this.gcStatusText.FieldName = "StatusText";
            this.gcStatusText.Name = "gcStatusText";
            // 
            // repositoryItemTextEdit1
            // 
            resources.ApplyResources(this.repositoryItemTextEdit1, "repositoryItemTextEdit1");
            this.repositoryItemTextEdit1.Name = "repositoryItemTextEdit1";
            // 
            // gridView2
            // 
            this.gridView2.GridControl = this.gcProgress;
            this.gridView2.Name = "gridView2";
            // 
            // gcProgressPanel
            // 
            this.gcProgressPanel.Appearance.BackColor = ((System.Drawing.Color)(resources.GetObject("gcProgressPanel.Appearance.BackColor")));
            this.gcProgressPanel.Appearance.BackColor2 = ((System.Drawing.Color)(resources.GetObject("gcProgressPanel.Appearance.BackColor2")));
            this.gcProgressPanel.Appearance.Options.UseBackColor = true;
            this.gcProgressPanel.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gcProgressPanel.Controls.Add(this.pbError);
            this.gcProgressPanel.Controls.Add(this.lblTimeInfo);
            this.gcProgressPanel.Controls.Add(this.lblOverall);
            this.gcProgressPanel.Controls.Add(this.progressBarControl1);
            this.gcProgressPanel.Controls.Add(this.pbState);
            resources.ApplyResources(this.gcProgressPanel, "gcProgressPanel");
            this.gcProgressPanel.Name = "gcProgressPanel";
            this.gcProgressPanel.ShowCaption = false;
            // 
            // pbError
            // 
            resources.ApplyResources(this.pbError, "pbError");
            this.pbError.Name = "pbError";
            this.pbError.TabStop = false;
            // 
            // lblTimeInfo
            // 
            resources.ApplyResources(this.lblTimeInfo, "lblTimeInfo");
            this.lblTimeInfo.Name = "lblTimeInfo";
            // 
            // lblOverall
            // 
            resources.ApplyResources(this.lblOverall, "lblOverall");
            this.lblOverall.Name = "lblOverall";
            // 
            // progressBarControl1
            // 
            resources.ApplyResources(this.progressBarControl1, "progressBarControl1");
            this.progressBarControl1.Name = "progressBarControl1";
            this.progressBarControl1.Properties.Step = 1;
            // 
            // pbState
            // 
            resources.ApplyResources(this.pbState, "pbState");
            this.pbState.Name = "pbState";
            this.pbState.TabStop = false;
            // 
            // ilStates
            // 
            this.ilStates.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilStates.ImageStream")));
            this.ilStates.TransparentColor = System.Drawing.Color.Fuchsia;
            this.ilStates.Images.SetKeyName(0, "");
            this.ilStates.Images.SetKeyName(1, "");
            this.ilStates.Images.SetKeyName(2, "");
            this.ilStates.Images.SetKeyName(3, "");
            this.ilStates.Images.SetKeyName(4, "");
            this.ilStates.Images.SetKeyName(5, "");
            this.ilStates.Images.SetKeyName(6, "");
            this.ilStates.Images.SetKeyName(7, "");
            this.ilStates.Images.SetKeyName(8, "");
            this.ilStates.Images.SetKeyName(9, "error.ico");
            this.ilStates.Images.SetKeyName(10, "yellow.ico");
            this.ilStates.Images.SetKeyName(11, "AlterConflict.ico");
            this.ilStates.Images.SetKeyName(12, "information_18x18.bmp");
            // 
            // xtcProgressState
            // 
            this.xtcProgressState.AppearancePage.Header.Options.UseTextOptions = true;
            this.xtcProgressState.AppearancePage.Header.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            resources.ApplyResources(this.xtcProgressState, "xtcProgressState");
            this.xtcProgressState.Images = this.ilStates;
            this.xtcProgressState.Name = "xtcProgressState";
            this.xtcProgressState.SelectedTabPage = this.tpProgress;
            this.xtcProgressState.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.tpProgress,
            this.tpIssues,
            this.tpConflicts});
            this.xtcProgressState.TabStop = false;
            // 
            // tpProgress
            // 
            this.tpProgress.Controls.Add(this.gcProgress);
            resources.ApplyResources(this.tpProgress, "tpProgress");
            this.tpProgress.ImageIndex = 0;
            this.tpProgress.Name = "tpProgress";
            // 
            // tpIssues
            // 
            this.tpIssues.Controls.Add(this.meWarnings);
            resources.ApplyResources(this.tpIssues, "tpIssues");
            this.tpIssues.ImageIndex = 9;
            this.tpIssues.Name = "tpIssues";
            this.tpIssues.PageVisible = false;
            // 
            // meWarnings
            // 
            resources.ApplyResources(this.meWarnings, "meWarnings");
            this.meWarnings.Name = "meWarnings";
            this.meWarnings.Properties.ReadOnly = true;
            this.meWarnings.TabStop = false;
            // 
            // tpConflicts
            // 
            this.tpConflicts.Controls.Add(this.gcConflicts);
            resources.ApplyResources(this.tpConflicts, "tpConflicts");
            this.tpConflicts.ImageIndex = 12;
            this.tpConflicts.Name = "tpConflicts";
            // 
            // gcConflicts
            // 
            resources.ApplyResources(this.gcConflicts, "gcConflicts");
            this.gcConflicts.MainView = this.gridView3;
            this.gcConflicts.Name = "gcConflicts";
            this.gcConflicts.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] {
            this.repositoryItemPictureEdit1,
            this.repositoryItemProgressBar1,
            this.repositoryItemTextEdit2,
            this.repositoryItemPictureEdit2,
            this.riImComboMessType,
            this.riImComboObjType});
            this.gcConflicts.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView3});
            // 
            // gridView3
            // 
            this.gridView3.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcMessageType,
            this.gcMessageText,
            this.gcObjectType,
            this.gcObjectName});
            this.gridView3.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.gridView3.GridControl = this.gcConflicts;
            this.gridView3.GroupSummary.AddRange(new DevExpress.XtraGrid.GridSummaryItem[] {
            new DevExpress.XtraGrid.GridGroupSummaryItem(((DevExpress.Data.SummaryItemType)(resources.GetObject("gridView3.GroupSummary"))), resources.GetString("gridView3.GroupSummary1"), ((DevExpress.XtraGrid.Columns.GridColumn)(resources.GetObject("gridView3.GroupSummary2"))), resources.GetString("gridView3.GroupSummary3"))});
            this.gridView3.Images = this.ilStates;
            this.gridView3.Name = "gridView3";
            this.gridView3.OptionsBehavior.AutoPopulateColumns = false;
            this.gridView3.OptionsBehavior.AutoSelectAllInEditor = false;
            this.gridView3.OptionsBehavior.AutoUpdateTotalSummary = false;
            this.gridView3.OptionsBehavior.Editable = false;
            this.gridView3.OptionsNavigation.UseTabKey = false;
            this.gridView3.OptionsView.ShowIndicator = false;
            this.gridView3.PreviewFieldName = "ErrorMessage";
            this.gridView3.DoubleClick += new System.EventHandler(this.gridView3_DoubleClick);
            // 
            // gcMessageType
            // 
            resources.ApplyResources(this.gcMessageType, "gcMessageType");
            this.gcMessageType.ColumnEdit = this.riImComboMessType;
            this.gcMessageType.FieldName = "MessTypeInd";
            this.gcMessageType.FilterMode = DevExpress.XtraGrid.ColumnFilterMode.DisplayText;
            this.gcMessageType.Name = "gcMessageType";
            this.gcMessageType.OptionsColumn.AllowEdit = false;
            this.gcMessageType.OptionsColumn.AllowSize = false;
            this.gcMessageType.OptionsColumn.FixedWidth = true;
            // 
            // riImComboMessType
            // 
            this.riImComboMessType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riImComboMessType.Buttons"))))});
            resources.ApplyResources(this.riImComboMessType, "riImComboMessType");
            this.riImComboMessType.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riImComboMessType.Items"), resources.GetObject("riImComboMessType.Items1"), ((int)(resources.GetObject("riImComboMessType.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riImComboMessType.Items3"), resources.GetObject("riImComboMessType.Items4"), ((int)(resources.GetObject("riImComboMessType.Items5")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riImComboMessType.Items6"), resources.GetObject("riImComboMessType.Items7"), ((int)(resources.GetObject("riImComboMessType.Items8")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riImComboMessType.Items9"), resources.GetObject("riImComboMessType.Items10"), ((int)(resources.GetObject("riImComboMessType.Items11")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riImComboMessType.Items12"), resources.GetObject("riImComboMessType.Items13"), ((int)(resources.GetObject("riImComboMessType.Items14"))))});
            this.riImComboMessType.Name = "riImComboMessType";
            this.riImComboMessType.SmallImages = this.ilStates;
            // 
            // gcMessageText
            // 
            resources.ApplyResources(this.gcMessageText, "gcMessageText");
            this.gcMessageText.ColumnEdit = this.repositoryItemTextEdit2;
            this.gcMessageText.FieldName = "ObjState";
            this.gcMessageText.Name = "gcMessageText";
            this.gcMessageText.OptionsColumn.AllowEdit = false;
            // 
            // repositoryItemTextEdit2
            // 
            resources.ApplyResources(this.repositoryItemTextEdit2, "repositoryItemTextEdit2");
            this.repositoryItemTextEdit2.Name = "repositoryItemTextEdit2";
            // 
            // gcObjectType
            // 
            resources.ApplyResources(this.gcObjectType, "gcObjectType");
            this.gcObjectType.ColumnEdit = this.riImComboObjType;
            this.gcObjectType.FieldName = "ObjectTypeInd";
            this.gcObjectType.Name = "gcObjectType";
            // 
            // riImComboObjType
            // 
            this.riImComboObjType.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(((DevExpress.XtraEditors.Controls.ButtonPredefines)(resources.GetObject("riImComboObjType.Buttons"))))});
            resources.ApplyResources(this.riImComboObjType, "riImComboObjType");
            this.riImComboObjType.Items.AddRange(new DevExpress.XtraEditors.Controls.ImageComboBoxItem[] {
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riImComboObjType.Items"), resources.GetObject("riImComboObjType.Items1"), ((int)(resources.GetObject("riImComboObjType.Items2")))),
            new DevExpress.XtraEditors.Controls.ImageComboBoxItem(resources.GetString("riImComboObjType.Items3"), resources.GetObject("riImComboObjType.Items4"), ((int)(resources.GetObject("riImComboObjType.Items5"))))});
            this.riImComboObjType.Name = "riImComboObjType";
            // 
            // gcObjectName
            // 
            resources.ApplyResources(this.gcObjectName, "gcObjectName");
            this.gcObjectName.ColumnEdit = this.repositoryItemTextEdit2;
            this.gcObjectName.FieldName = "ObjName";
            this.gcObjectName.Name = "gcObjectName";
            // 
            // repositoryItemPictureEdit1
            // 
            this.repositoryItemPictureEdit1.Name = "repositoryItemPictureEdit1";
            // 
            // repositoryItemProgressBar1
            // 
            this.repositoryItemProgressBar1.Name = "repositoryItemProgressBar1";
            this.repositoryItemProgressBar1.PercentView = false;
            this.repositoryItemProgressBar1.ShowTitle = true;
            // 
            // repositoryItemPictureEdit2
            // 
            this.repositoryItemPictureEdit2.Name = "repositoryItemPictureEdit2";
            // 
            // lblWait
            // 
            resources.ApplyResources(this.lblWait, "lblWait");
            this.lblWait.Name = "lblWait";
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // pnlWait
            // 
            this.pnlWait.BackColor = System.Drawing.Color.White;
            this.pnlWait.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlWait.Controls.Add(this.label1);
            this.pnlWait.Controls.Add(this.pictureBox2);
            resources.ApplyResources(this.pnlWait, "pnlWait");
            this.pnlWait.Name = "pnlWait";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // pictureBox2
            // 
            resources.ApplyResources(this.pictureBox2, "pictureBox2");
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.TabStop = false;
            // 
            // ProgressWListCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.pnlWait);
            this.Controls.Add(this.xtcProgressState);
            this.Controls.Add(this.gcProgressPanel);
            this.Name = "ProgressWListCtrl";
            ((System.ComponentModel.ISupportInitialize)(this.gcProgress)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repItemIco)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repStatus)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gcProgressPanel)).EndInit();
            this.gcProgressPanel.ResumeLayout(false);
            this.gcProgressPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbError)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.progressBarControl1.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbState)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.xtcProgressState)).EndInit();
            this.xtcProgressState.ResumeLayout(false);
            this.tpProgress.ResumeLayout(false);
            this.tpIssues.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.meWarnings.Properties)).EndInit();
            this.tpConflicts.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcConflicts)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riImComboMessType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemTextEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.riImComboObjType)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemProgressBar1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.repositoryItemPictureEdit2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.pnlWait.ResumeLayout(false);
            this.pnlWait.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraGrid.GridControl gcProgress;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView2;
        private DevExpress.XtraEditors.GroupControl gcProgressPanel;
        private System.Windows.Forms.Label lblOverall;
        private DevExpress.XtraEditors.ProgressBarControl progressBarControl1;
        private DevExpress.XtraGrid.Columns.GridColumn gcDirection;
        private DevExpress.XtraGrid.Columns.GridColumn gcDirectionIco;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repItemIco;
        private DevExpress.XtraGrid.Columns.GridColumn gcStatus;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repStatus;
        private System.Windows.Forms.ImageList ilStates;
        private DevExpress.XtraGrid.Columns.GridColumn gcStatusText;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit1;
        private DevExpress.XtraTab.XtraTabControl xtcProgressState;
        private DevExpress.XtraTab.XtraTabPage tpProgress;
        private DevExpress.XtraTab.XtraTabPage tpIssues;
        private DevExpress.XtraEditors.MemoEdit meWarnings;
        private System.Windows.Forms.PictureBox pbError;
        private System.Windows.Forms.Label lblTimeInfo;
        private DevExpress.XtraTab.XtraTabPage tpConflicts;
        private DevExpress.XtraGrid.GridControl gcConflicts;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit1;
        private DevExpress.XtraEditors.Repository.RepositoryItemProgressBar repositoryItemProgressBar1;
        private DevExpress.XtraEditors.Repository.RepositoryItemTextEdit repositoryItemTextEdit2;
        private DevExpress.XtraGrid.Views.Grid.GridView gridView3;
        private DevExpress.XtraGrid.Columns.GridColumn gcMessageType;
        private DevExpress.XtraGrid.Columns.GridColumn gcMessageText;
        private DevExpress.XtraGrid.Columns.GridColumn gcObjectType;
        private System.Windows.Forms.PictureBox pbState;
        private DevExpress.XtraEditors.Repository.RepositoryItemPictureEdit repositoryItemPictureEdit2;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riImComboMessType;
        private DevExpress.XtraGrid.Columns.GridColumn gcObjectName;
        private DevExpress.XtraEditors.Repository.RepositoryItemImageComboBox riImComboObjType;
        private System.Windows.Forms.Label lblWait;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.Panel pnlWait;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox2;
    }
}
