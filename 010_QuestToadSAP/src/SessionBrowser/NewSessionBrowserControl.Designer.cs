namespace Quest.Toad.SAP.SessionBrowser
{
    partial class NewSessionBrowserControl
    {
        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._mainGrid = new DevExpress.XtraGrid.GridControl();
            this._mainView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.collapsibleSplitter1 = new NJFLib.Controls.CollapsibleSplitter();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.chartWithCombo3 = new Quest.Toad.SAP.SessionBrowser.ChartWithCombo();
            this.chartWithCombo2 = new Quest.Toad.SAP.SessionBrowser.ChartWithCombo();
            this.chartWithCombo1 = new Quest.Toad.SAP.SessionBrowser.ChartWithCombo();
            this.chartWithCombo4 = new Quest.Toad.SAP.SessionBrowser.ChartWithCombo();
            this.ChartControl3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.ChartControl4 = new DevExpress.XtraLayout.LayoutControlItem();
            this.chartLayoutGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.ChartControl1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.ChartControl2 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this._mainGrid)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this._mainView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ChartControl3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChartControl4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLayoutGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChartControl1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChartControl2)).BeginInit();
            this.SuspendLayout();
            // 
            // _mainGrid
            // 
            this._mainGrid.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.helpTopicProvider.SetHelpFile(this._mainGrid, "");
            this.helpTopicProvider.SetHelpTopic(this._mainGrid, "");
            this._mainGrid.Location = new System.Drawing.Point(0, 451);
            this._mainGrid.MainView = this._mainView;
            this._mainGrid.Name = "_mainGrid";
            this._mainGrid.Size = new System.Drawing.Size(1054, 183);
            this._mainGrid.TabIndex = 5;
            this._mainGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this._mainView});
            this.globalImageListManager.SetGlobalImages(this._mainView, null);
            // 
            // _mainView
            // 
            this._mainView.GridControl = this._mainGrid;
            this._mainView.Name = "_mainView";
            this._mainView.OptionsBehavior.Editable = false;
            this._mainView.OptionsBehavior.KeepFocusedRowOnUpdate = false;
            this._mainView.OptionsBehavior.ReadOnly = true;
            this._mainView.OptionsSelection.EnableAppearanceFocusedCell = false;
            this._mainView.OptionsView.ColumnAutoWidth = false;
            this._mainView.OptionsView.ShowGroupPanel = false;
            // 
            // collapsibleSplitter1
            // 
            this.collapsibleSplitter1.AnimationDelay = 20;
            this.collapsibleSplitter1.AnimationStep = 20;
            this.collapsibleSplitter1.BorderStyle3D = System.Windows.Forms.Border3DStyle.Flat;
            this.collapsibleSplitter1.ControlToHide = this._mainGrid;
            this.collapsibleSplitter1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.collapsibleSplitter1.ExpandParentForm = false;
            this.helpTopicProvider.SetHelpFile(this.collapsibleSplitter1, "");
            this.helpTopicProvider.SetHelpTopic(this.collapsibleSplitter1, "");
            this.collapsibleSplitter1.HotColor = System.Drawing.Color.Lavender;
            this.collapsibleSplitter1.Location = new System.Drawing.Point(0, 442);
            this.collapsibleSplitter1.Name = "collapsibleSplitter1";
            this.collapsibleSplitter1.TabIndex = 6;
            this.collapsibleSplitter1.TabStop = false;
            this.collapsibleSplitter1.UseAnimations = false;
            this.collapsibleSplitter1.VisualStyle = NJFLib.Controls.VisualStyles.Mozilla;
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.chartWithCombo3);
            this.layoutControl1.Controls.Add(this.chartWithCombo2);
            this.layoutControl1.Controls.Add(this.chartWithCombo1);
            this.layoutControl1.Controls.Add(this.chartWithCombo4);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.ChartControl3,
            this.ChartControl4});
            this.globalImageListManager.SetGlobalImages(this.layoutControl1, null);
            this.helpTopicProvider.SetHelpFile(this.layoutControl1, "");
            this.helpTopicProvider.SetHelpTopic(this.layoutControl1, "");
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsView.AllowHotTrack = true;
            this.layoutControl1.OptionsView.AllowItemSkinning = false;
            this.layoutControl1.OptionsView.DrawItemBorders = true;
            this.layoutControl1.OptionsView.HighlightFocusedItem = true;
            this.layoutControl1.Root = this.chartLayoutGroup;
            this.layoutControl1.Size = new System.Drawing.Size(1054, 442);
            this.layoutControl1.TabIndex = 7;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // chartWithCombo3
            // 
            this.chartWithCombo3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.helpTopicProvider.SetHelpFile(this.chartWithCombo3, "");
            this.helpTopicProvider.SetHelpTopic(this.chartWithCombo3, "");
            this.chartWithCombo3.Location = new System.Drawing.Point(12, 215);
            this.chartWithCombo3.Name = "chartWithCombo3";
            this.chartWithCombo3.Padding = new System.Windows.Forms.Padding(10);
            this.chartWithCombo3.Size = new System.Drawing.Size(513, 215);
            this.chartWithCombo3.TabIndex = 8;
            this.chartWithCombo3.Title = null;
            // 
            // chartWithCombo2
            // 
            this.helpTopicProvider.SetHelpFile(this.chartWithCombo2, "");
            this.helpTopicProvider.SetHelpTopic(this.chartWithCombo2, "");
            this.chartWithCombo2.Location = new System.Drawing.Point(529, 12);
            this.chartWithCombo2.Name = "chartWithCombo2";
            this.chartWithCombo2.Padding = new System.Windows.Forms.Padding(10);
            this.chartWithCombo2.Size = new System.Drawing.Size(513, 418);
            this.chartWithCombo2.TabIndex = 7;
            this.chartWithCombo2.Title = null;
            // 
            // chartWithCombo1
            // 
            this.helpTopicProvider.SetHelpFile(this.chartWithCombo1, "");
            this.helpTopicProvider.SetHelpTopic(this.chartWithCombo1, "");
            this.chartWithCombo1.Location = new System.Drawing.Point(12, 12);
            this.chartWithCombo1.Name = "chartWithCombo1";
            this.chartWithCombo1.Padding = new System.Windows.Forms.Padding(10);
            this.chartWithCombo1.Size = new System.Drawing.Size(513, 418);
            this.chartWithCombo1.TabIndex = 6;
            this.chartWithCombo1.Title = null;
            // 
            // chartWithCombo4
            // 
            this.chartWithCombo4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.helpTopicProvider.SetHelpFile(this.chartWithCombo4, "");
            this.helpTopicProvider.SetHelpTopic(this.chartWithCombo4, "");
            this.chartWithCombo4.Location = new System.Drawing.Point(12, 215);
            this.chartWithCombo4.Name = "chartWithCombo4";
            this.chartWithCombo4.Padding = new System.Windows.Forms.Padding(10);
            this.chartWithCombo4.Size = new System.Drawing.Size(1030, 215);
            this.chartWithCombo4.TabIndex = 9;
            this.chartWithCombo4.Title = null;
            // 
            // ChartControl3
            // 
            this.ChartControl3.Control = this.chartWithCombo3;
            this.ChartControl3.CustomizationFormText = "ChartControl3";
            this.globalImageListManager.SetGlobalImages(this.ChartControl3, null);
            this.ChartControl3.Location = new System.Drawing.Point(0, 203);
            this.ChartControl3.Name = "ChartControl3";
            this.ChartControl3.Size = new System.Drawing.Size(517, 219);
            this.ChartControl3.Text = "ChartControl3";
            this.ChartControl3.TextSize = new System.Drawing.Size(0, 0);
            this.ChartControl3.TextToControlDistance = 0;
            this.ChartControl3.TextVisible = false;
            // 
            // ChartControl4
            // 
            this.ChartControl4.Control = this.chartWithCombo4;
            this.ChartControl4.CustomizationFormText = "ChartControl4";
            this.globalImageListManager.SetGlobalImages(this.ChartControl4, null);
            this.ChartControl4.Location = new System.Drawing.Point(0, 203);
            this.ChartControl4.Name = "ChartControl4";
            this.ChartControl4.Size = new System.Drawing.Size(1034, 219);
            this.ChartControl4.Text = "ChartControl4";
            this.ChartControl4.TextSize = new System.Drawing.Size(0, 0);
            this.ChartControl4.TextToControlDistance = 0;
            this.ChartControl4.TextVisible = false;
            // 
            // chartLayoutGroup
            // 
            this.chartLayoutGroup.CustomizationFormText = "layoutControlGroup1";
            this.chartLayoutGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.chartLayoutGroup.ExpandOnDoubleClick = true;
            this.chartLayoutGroup.GroupBordersVisible = false;
            this.chartLayoutGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.ChartControl1,
            this.ChartControl2});
            this.chartLayoutGroup.Location = new System.Drawing.Point(0, 0);
            this.chartLayoutGroup.Name = "chartLayoutGroup";
            this.chartLayoutGroup.ShowTabPageCloseButton = true;
            this.chartLayoutGroup.Size = new System.Drawing.Size(1054, 442);
            this.chartLayoutGroup.Text = "chartLayoutGroup";
            // 
            // ChartControl1
            // 
            this.ChartControl1.Control = this.chartWithCombo1;
            this.ChartControl1.CustomizationFormText = "ChartControl1";
            this.globalImageListManager.SetGlobalImages(this.ChartControl1, null);
            this.ChartControl1.Location = new System.Drawing.Point(0, 0);
            this.ChartControl1.Name = "ChartControl1";
            this.ChartControl1.Size = new System.Drawing.Size(517, 422);
            this.ChartControl1.Text = "ChartControl1";
            this.ChartControl1.TextSize = new System.Drawing.Size(0, 0);
            this.ChartControl1.TextToControlDistance = 0;
            this.ChartControl1.TextVisible = false;
            // 
            // ChartControl2
            // 
            this.ChartControl2.Control = this.chartWithCombo2;
            this.ChartControl2.CustomizationFormText = "ChartControl2";
            this.globalImageListManager.SetGlobalImages(this.ChartControl2, null);
            this.ChartControl2.Location = new System.Drawing.Point(517, 0);
            this.ChartControl2.Name = "ChartControl2";
            this.ChartControl2.Size = new System.Drawing.Size(517, 422);
            this.ChartControl2.Text = "ChartControl2";
            this.ChartControl2.TextSize = new System.Drawing.Size(0, 0);
            this.ChartControl2.TextToControlDistance = 0;
            this.ChartControl2.TextVisible = false;
            // 
            // NewSessionBrowserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Controls.Add(this.collapsibleSplitter1);
            this.Controls.Add(this._mainGrid);
            this.helpTopicProvider.SetHelpFile(this, "");
            this.helpTopicProvider.SetHelpTopic(this, "");
            this.Name = "NewSessionBrowserControl";
            this.Size = new System.Drawing.Size(1054, 634);
            ((System.ComponentModel.ISupportInitialize)(this._mainGrid)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this._mainView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ChartControl3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChartControl4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chartLayoutGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChartControl1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ChartControl2)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        private DevExpress.XtraGrid.GridControl _mainGrid;
        private DevExpress.XtraGrid.Views.Grid.GridView _mainView;

        private NJFLib.Controls.CollapsibleSplitter collapsibleSplitter1;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private ChartWithCombo chartWithCombo1;
        private DevExpress.XtraLayout.LayoutControlGroup chartLayoutGroup;
        private DevExpress.XtraLayout.LayoutControlItem ChartControl1;
        private ChartWithCombo chartWithCombo4;
        private ChartWithCombo chartWithCombo3;
        private ChartWithCombo chartWithCombo2;
        private DevExpress.XtraLayout.LayoutControlItem ChartControl2;
        private DevExpress.XtraLayout.LayoutControlItem ChartControl3;
        private DevExpress.XtraLayout.LayoutControlItem ChartControl4;
    }
}
